/*
 * Applies a chosen sorting layer and order in layer to the mesh renderer at Awake;
 * SortingLayerList supplies every project sorting layer name for sortingLayer.
 */
using System.Linq;
using UnityEngine;
using Utils;

[RequireComponent(typeof(MeshRenderer))]
public class MeshRendererSortingLayer : MonoBehaviour
{
	[StringList("SortingLayerList")]
	public string sortingLayer;
	public int orderInLayer;

	void Awake () 
	{
		var r = GetComponent<Renderer>();
		
		r.sortingLayerName = sortingLayer;
		r.sortingOrder = orderInLayer;
	}

	string[] SortingLayerList()
	{
		return SortingLayer.layers.Select(x => x.name).ToArray();
	}
}
