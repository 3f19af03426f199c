/*
 * Runs a multi-phase boss that moves and fires bullets from scripted text patterns. Initialise
 * builds one bullet pool per bullet prefab and turns each sequence's pattern text into rows of
 * bullet-type indices, one entry per muzzle. Each Update picks the current sequence, moving to the
 * next when its time is up, then moves the boss and fires the next pattern row when the interval
 * timer runs out. Kill counts hits against the current state's health, moves to the next state
 * when health runs out, and kills the boss after the last state. Hit, state and damage changes are
 * announced through reused Messenger messages.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SollaVik;
using Egg.Characters.Objects;
using Egg.Messages;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Serialization;

namespace Egg.Characters {
    public class AuntBoss : Enemy {

        /// <summary>
        /// Each pattern row must have exactly this many entries, one per muzzle in
        /// bulletStartPoints.
        /// </summary>
        public const int MuzzleCount = 11;

        /// <summary>
        /// Set in Initialise, so it points at the most recently initialised boss.
        /// </summary>
        public static AuntBoss Instance;

        //fly first, then smoke, then shocker (animation adapters are set to spider
        //as well, so spider patterns are the easiest.
        public List<Bullet> bullets;

        //these numbers are tied to array on the animator
        //0 is spider
        //1 is egggun
        //2 is smoke
        //3 is shocker
        //states describe collider vulnerability states
        [Expanded]
        [SerializeField]
        private List<BossState> states;
        /// <summary>
        /// Index of the current BossState. Only MoveToNextState changes it, and Respawn does not
        /// reset it, so a respawned boss resumes at the state it had reached.
        /// </summary>
        private int stateIndex;
        /// <summary>
        /// Index into the current state's sequence list; wraps with modulo, so a state's sequences
        /// loop until its health runs out.
        /// </summary>
        private int stateSequenceIndex;

        //each item is a muzzle (as transform assigned to point)
        public List<Transform> bulletStartPoints;

        /// <summary>
        /// Kept in the same order as bulletStartPoints, so a muzzle index selects both the spawn
        /// transform and its particle system.
        /// </summary>
        List<ParticleSystem> muzzleParticles;
        private float sequenceTimer;    //how much time elapsed this sequence
        private float intervalTimer;    //time until next bullet fired
        int patternRow;                 //the level in the current pattern
        float pathPosition;  //position along the movement path
        bool atPath;    //if the enemy has made its way to the movement path

        /// <summary>
        /// While true, GetCurrentSequence plays the state's revengeSequence instead of the indexed
        /// one; any ResetSequence clears it.
        /// </summary>
        bool _inRevenge;
        /// <summary>
        /// Set when a state's health runs out; Update does nothing until GetHitRoutine clears it.
        /// </summary>
        bool hasHit;
        int hitcount;

        /// <summary>
        /// Total hits taken, which drives the glass and face crack visuals; Respawn rebuilds it
        /// from the states already cleared.
        /// </summary>
        int visualDamage;

        /// <summary>
        /// One pool per entry in bullets, so a pattern digit is used directly as the pool index and
        /// must be less than bullets.Count.
        /// </summary>
        List<ObjectPool<Bullet>> bulletPool;

        AAuntBulletFire _fireMsg;
        AAuntStateChanged _stateMsg;
        AAuntSequenceChanged _sequenceMsg;
        AAuntGlassBreak _glassMsg;
        AAuntFaceBreak _faceMsg;
        AAuntGetHit _hitMsg;
        AAuntDeath _deathMsg;

        /// <summary>
        /// Hits 1 to 3 crack the glass; e.g. visualDamage 4 gives glass 3 and face 1, and 7 gives
        /// glass 3 and face 2.
        /// </summary>
        public int GetGlassDamage { get { return Mathf.Clamp(visualDamage, 0, 3); } }
        public int GetFaceDamage { get { return Mathf.Clamp(visualDamage - 3, 0, 2); } }

        public override void Initialise()
        {
            base.Initialise();

            Instance = this;

            _fireMsg = new AAuntBulletFire();
            _stateMsg = new AAuntStateChanged { aunt = this.gameObject };
            _sequenceMsg = new AAuntSequenceChanged { aunt = this.gameObject };
            _glassMsg = new AAuntGlassBreak { aunt = gameObject };
            _faceMsg = new AAuntFaceBreak { aunt = gameObject };
            _hitMsg = new AAuntGetHit { aunt = this.gameObject };
            _deathMsg = new AAuntDeath { aunt = this.gameObject };

            _controller.enabled = false;

            // Pools are parented under a new "BulletPool" object and created in bullets order, 50
            // per type, so pool index matches bullet type.
            bulletPool = new List<ObjectPool<Bullet>>();
            Transform bulletPoolParent = new GameObject("BulletPool").transform;
            for (int i = 0; i < bullets.Count; i++)
            {
                bulletPool.Add(new ObjectPool<Bullet>(bulletPoolParent, bullets[i], 50, usePushModel: true));
            }

            //encode state patterns
            foreach (BossState bossState in states)
            {
                foreach (StateSequence ss in bossState.sequence)
                {
                    // Encoding happens once here, so edits to the pattern text after Initialise
                    // have no effect until the next Initialise.
                    ss._pattern = EncodePattern(ss.pattern);
                }
                bossState.revengeSequence._pattern = EncodePattern(bossState.revengeSequence.pattern);
            }

            muzzleParticles = new List<ParticleSystem>(bulletStartPoints.Count);
            foreach (var muzzle in bulletStartPoints)
                muzzleParticles.Add(muzzle.GetComponentInChildren<ParticleSystem>());

            Messenger.AddListener<CTriggerPlayerDeath>(OnPlayerDeath);

            // revenge monster
            Messenger.AddListener<CSetShieldState>(OnGetShield);

            Enable();
        }

        private List<int[]> EncodePattern(string pattern)
        {
            List<int[]> encodedPattern = new List<int[]>();

            // Each line is one volley. A 9-character line is padded with '*' on both sides, so the
            // two outer muzzles never fire. Any other length except 11 is skipped; empty lines,
            // such as a trailing newline, are skipped without a warning.
            var lines = pattern.Split('\n');
            for (int i = 0; i < lines.Length; i++)
            {
                var line = lines[i];
                if (line.Length == 9)
                    line = '*' + line + '*';
                else if (line.Length != MuzzleCount)
                {
                    if (!string.IsNullOrEmpty(line)) D.LogWarning("aunt sequence line '" + line + "' is wrong!");
                    continue;
                }

                int[] encodedLine = new int[MuzzleCount];
                for(int j = 0; j < MuzzleCount; j++)
                {
                    //*0123456789*
                    int value = line[j] - 48;
                    // Subtracting 48, the ASCII code of '0', maps digits to 0–9; any other
                    // character becomes -1, meaning no bullet. E.g. "*1.......2*" encodes to
                    // [-1,1,-1,-1,-1,-1,-1,-1,-1,2,-1].
                    if (value < 0 || value > 9) value = -1;
                    encodedLine[j] = value;
                }
                encodedPattern.Add(encodedLine);
            }

            return encodedPattern;
        }

        protected override void Enable ()
        {
            base.Enable();

            ResetState();
        }

        protected override void Update()
        {
            if (_isDead)
                return;

            if (hasHit)
                return;

            // The sequence is picked first because picking may switch to the next sequence and
            // reset path and pattern progress before this frame's movement and firing.
            StateSequence sequence = GetCurrentSequence();

            DoMovement(sequence);

            DoPattern(sequence);

            UpdateTimers();
        }

        private void UpdateTimers()
        {
            sequenceTimer += Time.deltaTime;
            intervalTimer -= Time.deltaTime;
        }

        /// <summary>
        /// Only the shield turning on starts revenge. _inRevenge must be set after ResetSequence,
        /// which clears it, and the timer restarts so the revenge sequence gets its full time.
        /// </summary>
        private void OnGetShield(CSetShieldState msg)
        {
            if (!msg.state)
                return;

            ResetSequence();
            _inRevenge = true;
            sequenceTimer = 0;
            Messenger.Dispatch(_sequenceMsg);
        }

        private StateSequence GetCurrentSequence()
        {
            BossState state = states[stateIndex];
            StateSequence sequence = _inRevenge ? state.revengeSequence : state.sequence[stateSequenceIndex];

            // Extra time carries over: with time 5 and the timer at 5.02, the next sequence starts
            // with 0.02 already elapsed. When a revenge sequence ends, MoveToNextSequence clears
            // revenge and moves to the next indexed sequence.
            if (sequenceTimer < sequence.time)
                return sequence;

            sequenceTimer -= sequence.time;
            return MoveToNextSequence();
        }

        private StateSequence MoveToNextSequence()
        {
            // Every state needs at least one sequence, since the modulo divides by the sequence
            // count.
            stateSequenceIndex = (stateSequenceIndex + 1) % states[stateIndex].sequence.Count;
            ResetSequence();
            Messenger.Dispatch(_sequenceMsg);

            return states[stateIndex].sequence[stateSequenceIndex];
        }

        private void DoMovement(StateSequence sequence)
        {
            Vector3 position;
            // Distance allowed this frame. E.g. speed 4 and deltaTime 0.5 give 2 units. If the
            // path start is 1.5 away, the boss reaches it and the remaining 0.5 is spent along the
            // path in the same frame.
            float nextDistance = sequence.movementSpeed * Time.deltaTime;

            if (sequence.path != null)
            {
                //move to path first before getting next position on path
                if (!atPath)
                {
                    position = sequence.path.GetPositionAt(0);
                    Vector2 dPath = position - transform.position;
                    float dPathMagnitude = dPath.magnitude;
                    if (dPathMagnitude > nextDistance)
                    {
                        transform.position += (Vector3)dPath * nextDistance / dPathMagnitude;
                        return;
                    }
                    else
                    {
                        atPath = true;
                        nextDistance -= dPathMagnitude;
                    }
                }
                sequence.path.GetNextPosition(ref pathPosition, nextDistance, out position);
            }
            else
            {
                // Without a path the boss steps back toward its awake position and snaps onto it
                // once the remaining gap is within one step.
                Vector2 d = awakePosition - transform.position;
                float magnitude = d.magnitude;
                if (magnitude > nextDistance)
                {
                    transform.position += (Vector3)d * nextDistance / magnitude;
                    return;
                }
                position = awakePosition;
            }

            transform.position = position;
        }

        private void DoPattern(StateSequence sequence)
        {
            if (sequence._pattern.Count == 0)
                return;

            // Firing waits until the interval timer reaches zero. ResetSequence sets the timer to
            // 0, so the first row fires on the first frame of a sequence.
            if (intervalTimer > 0)
                return;

            int[] line = sequence._pattern[patternRow];
            for (int i = 0; i < MuzzleCount; i++)
            {
                if (line[i] >= 0)
                {
                    SpawnBullet(line[i], i);
                }
            }
            // Rows loop. The interval is added rather than assigned, so a late frame fires the
            // next row that much sooner and the average rate holds.
            patternRow = (patternRow + 1) % sequence._pattern.Count;
            intervalTimer += sequence.interval;
        }

        public void SpawnBullet(int bulletType, int startPointIndex)
        {
            ObjectPool<Bullet> pool = bulletPool[bulletType];

            Bullet bullet = null;
            // If the pool hands out no bullet, the shot is dropped with no particle or fire
            // message.
            pool.Spawn(ref bullet);
            if (bullet == null)
                return;

            Transform startPoint = bulletStartPoints[startPointIndex];

            // setup position and direction	
            bullet.transform.position = startPoint.position;
            bullet.transform.rotation = startPoint.rotation;
            // Despawning returns the bullet to the pool it came from.
            bullet.OnDespawn = pool.Despawn;

            muzzleParticles[startPointIndex].Emit(1);

            // The same message object is reused, so listeners must read muzzle during dispatch.
            _fireMsg.muzzle = startPoint.gameObject;
            Messenger.Dispatch(_fireMsg);

            bullet.Begin();
        }

        public override void Respawn()
        {
            for (int i = 0; i < bulletPool.Count; i++)
            {
                bulletPool[i].Reset();
            }

            hasHit = false;

            visualDamage = 0;
            // Rebuilds the crack count from the states already cleared. E.g. stateHealth [2,3,4]
            // with stateIndex 2 gives visualDamage 5.
            for (int i = 0; i < stateIndex; i++)
            {
                visualDamage += states[i].stateHealth;
            }

            ResetState();
            UpdateDamageGraphics();

            base.Respawn();
        }

        /// <summary>
        /// ResetSequence clears progress within one sequence. ResetState also returns to the first
        /// sequence and clears the hit count and sequence timer.
        /// </summary>
        private void ResetState()
        {
            ResetSequence();
            stateSequenceIndex = 0;
            hitcount = 0;
            sequenceTimer = 0;
        }

        private void ResetSequence()
        {
            intervalTimer = 0;
            patternRow = 0;
            atPath = false;
            pathPosition = 0;
            _inRevenge = false;
        }

        private void MoveToNextState()
        {
            stateIndex++;
            ResetState();
            Messenger.Dispatch(_stateMsg);

            // shields!
            var shieldMsg = new CSetShieldState();
            shieldMsg.state = false;
            Messenger.Dispatch(shieldMsg);
        }

        private void OnPlayerDeath(CTriggerPlayerDeath msg)
        {
            KillBullets();

            // Disabling the component stops Update, so the boss stays frozen until something
            // enables it again.
            enabled = false;
        }

        public void KillBullets()
        {
            for (int i = 0; i < bulletPool.Count; i++)
            {
                foreach (var bullet in bulletPool[i].Actives)
                    bullet.Kill();
            }
        }

        /// <summary>
        /// Keeps Update paused for two seconds, then tweens back to the awake position over two
        /// more seconds before the new state's patterns start.
        /// </summary>
        private IEnumerator GetHitRoutine()
        {
            yield return new WaitForSeconds(2);

            bool _isWaiting = true;
            transform.DOMove(awakePosition, 2f).SetEase(Ease.InQuad).OnComplete(() => _isWaiting = false);

            while (_isWaiting)
                yield return null;

            hasHit = false;
        }

        [Button(ButtonAttribute.Mode.PlayOnly)]
        private void RealKill()
        {
            Messenger.Dispatch(_deathMsg);

            animator.SetTrigger("Death");
            
            base.Kill();
        }

        public override void Kill()
        {
            if (_isDead)
                return;
            
            hitcount++;
            visualDamage++;
            // Example: with stateHealth 2, the first hit gives hitcount 1 and a glass message; the
            // second reaches health, clears bullets and advances the state. Past the last state,
            // RealKill runs and the hit messages below are skipped.
            if (hitcount >= states[stateIndex].stateHealth)
            {
                hasHit = true;

                KillBullets();

                MoveToNextState();
                if (stateIndex >= states.Count)
                {
                    RealKill();
                    return;
                }

                StartCoroutine(GetHitRoutine());
            }

            // Glass messages go out for damage 1 to 3 and face messages for 4 to 5; higher damage
            // sends neither.
            if (visualDamage <= 3)
            {
                // glass dmg
                Messenger.Dispatch(_glassMsg);
            }
            else if (visualDamage <= 5)
            {
                // face dmg
                Messenger.Dispatch(_faceMsg);
            }

            UpdateDamageGraphics();
            animator.SetTrigger("GetHit");
            Messenger.Dispatch(_hitMsg);

        }

        private void UpdateDamageGraphics()
        {
            // The raw, unclamped values are sent, so FaceBreak stays zero or negative until damage
            // passes 3.
            animator.SetInteger("GlassBreak", visualDamage);
            animator.SetInteger("FaceBreak", visualDamage - 3);
        }

        [Button(ButtonAttribute.Mode.PlayOnly)]
        private void MegaHit()
        {
            // Any stateHealth up to 101 is reached on this call, so the boss jumps to its next
            // state.
            hitcount += 100;
            Kill();
        }
    }

    [Serializable]
    public class BossState
    {
        [Expanded] public List<StateSequence> sequence;
        public StateSequence revengeSequence;
        /// <summary>
        /// Number of hits that ends this state.
        /// </summary>
        public int stateHealth = 1;
    }

    [Serializable]
    public class StateSequence
    {
        public float time; //duration in seconds
        public PatrolPath path; //move along path
        public float movementSpeed; //speed to move along the path
        /// <summary>
        /// Seconds added to the fire timer after each row.
        /// </summary>
        public float interval;  //seconds between firing (applies at start)

        /// <summary>
        /// bullet type indices. need to use as index on the bullet ComboBoxEnum
        /// -1 = none
        /// 0 = spider
        /// 1 = eggGun
        /// 2 = smoke
        /// 3 = shocker
        /// </summary>
        public List<int[]> _pattern;
        /*example pattern:
                11110000000
                01100000000
                00110000000
                00011000000
                00001100000
                00000110000
                00000011000
                00000001100
                00000000110
                00000000011
                00000000001
                00000000001
                00000000011
                00000000110
                00000000011
                00000001100
                00000011000
                00000110000
                00001100000
                00011000000
                00110000000
                01100000000
                11110000000
                01100000000
                00110000000
                00011000000
                00001100000
                00000110000
                00000011000
                00000001100
                00000000110
                00000000011
                00000000001
                00000000011
                00000000110
        */

        [TextArea(5, 100)]
        public string pattern;
    }
}
