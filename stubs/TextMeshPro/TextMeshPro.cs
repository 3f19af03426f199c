// Stand-in for TextMeshPro: only what the game's scripts call. Not TextMeshPro itself.
using UnityEngine;

namespace TMPro
{
	public class TextMeshPro : MonoBehaviour
	{
		public string text;
	}
}
