/*
 * Drives a mobile battle unit each fixed step. When its target is missing, dead or only the enemy
 * station, it rescans for the nearest living enemy inside scanRadius. It then moves its
 * NavMeshAgent toward the target until within attack range, turns to face it and fires bullets at
 * the attack rate. Init assigns the enemy station from combat_flag and applies info, and Start
 * caches components and makes that station the first target. Die switches the unit off, plays
 * effects and destroys it after dieTime, while subclasses change targeting, range and firing
 * through the virtual methods.
 */
using UnityEngine;
using System.Collections.Generic;
using dscore;
using System;
using Time = UnityEngine.Time;

public class BaseCharacterUnit : BaseCharacter
{
    public UnityEngine.AI.NavMeshAgent agent;
    public BaseStation station;
    public BaseCharacter target;
    public Transform muzzle;
    public BaseBullet bulletPrefab;
    public PlayParticle fireEffect;
    public FireEffect fire;
    public GameObject dieEffect;
    public AudioClip[] dieSounds;
    public AudioClip[] FireSound;
    private AudioSource audioSource;
    public GameObject bloodBar;
    [HideInInspector]
    public BattleAssetUI combatResources;
    /// <summary>
    /// Time.time of the last shot; Attack fires only when more than attackRate seconds have passed
    /// since it.
    /// </summary>
    protected float lastAttackTime;
    [SerializeField] float dieTime = 3f;
    /// <summary>
    /// Rebuilt by each ScanTarget call: cleared, filled by FindTarget, then sorted nearest first.
    /// </summary>
    public List<BaseCharacter> scanList = new List<BaseCharacter>();
    /// <summary>
    /// Minimum dot product between facing and target direction before firing; 0.99 allows roughly 8
    /// degrees of error.
    /// </summary>
    public float aimingThreshold=0.99f;
    public override void Start()
    {
        base.Start();
        // Inspector-assigned agent and muzzle are kept; otherwise they are looked up, and the
        // muzzle must then be a child named Muzzle.
        agent = agent == null ? this.GetComponent<UnityEngine.AI.NavMeshAgent>() : agent;
        agent.speed = info.baseAttribute.moveSpeed;
        muzzle = muzzle == null ? transform.Find("Muzzle") : muzzle;
        audioSource = this.GetComponent<AudioSource>();
        combatResources = GameObject.FindWithTag("CombatResources").GetComponent<BattleAssetUI>();
        // Units start by heading for the enemy station set in Init.
        target = station;
        AddBloodBar();
    }
   
    public override void FixedUpdate()
    {
        base.FixedUpdate();
        // base.FixedUpdate may already have run Die this step; the return also freezes targeting
        // and movement outside battle.
        if (!IsAlive() || !BattleManager.IsBattle)
            return;
        //搜索目标 scanning for targets
        if (TargetNotOk())
        {
            target = ScanTarget();
        }
        //更新朝向 update aiming
        UpdateMovement();
    }
    public virtual bool TargetNotOk()
    {
        // Having the station as target counts as not ok, so a unit marching on the station rescans
        // every step and turns aside once an enemy enters scanRadius.
        return target == null || target == station || !target.IsAlive();
    }
    public virtual float GetDiscDistance()
    {
        return info.attackDistance;
    }
    public virtual void UpdateMovement()
    {
        if (target && target.IsAlive())
        {
            // Distance is measured between the center transforms, and GetDiscDistance lets
            // subclasses change the stop range.
            if (Vector3.Distance(target.center.position, center.position) > GetDiscDistance())
            {
                if (IsAlive() && target.IsAlive())//避免在coroutine报错
                    agent.destination = target.transform.position;
                // Autobraking is off while chasing and on once in range, so the agent keeps speed
                // toward a moving destination but stops when told to.
                agent.autoBraking = false;
                if (fireEffect != null)
                {
                    fireEffect.Stop();
                }
                if (fire != null)
                {
                    fire.Hide();
                }
                _unit_state = Unit_State.Move;
            }
            else
            {
                //到达攻击范围停下 when closed stoping
                agent.autoBraking = true;
                // Setting the destination to its own position halts the agent while it aims and
                // fires.
                if (IsAlive())
                    agent.destination = transform.position;
                //瞄准之后才射击  when aiming OK,to fire
                if (Aiming())
                {
                    Attack();
                }
                else
                {
                    if (fireEffect != null)
                    {
                        fireEffect.Stop();
                    }
                    if (fire != null)
                    {
                        fire.Hide();
                    }
                }
            }
        }
    }
    protected virtual BaseCharacter ScanTarget()
    {
        BaseCharacter logicalTarget = station;
        scanList.Clear();
        FindTarget();
        if (scanList.Count > 0)
        {
            // The comparator casts the difference of squared distances to int, so squared
            // distances differing by less than 1 compare equal: 4.3 and 4.9 give -0.6, cast to 0.
            if (scanList.Count > 1)//靠近优先
                scanList.Sort((BaseCharacter c1, BaseCharacter c2) =>
                {
                    return (int)((c1.transform.position - transform.position).sqrMagnitude - (c2.transform.position - transform.position).sqrMagnitude);
                });
            logicalTarget = scanList[0];
        }
        return logicalTarget;
    }
    protected virtual void FindTarget()
    {
        // Only colliders tagged BaseCharacter with a CharacterLabel count; the label's target is
        // taken as the character, and the unit's own label is skipped.
        Collider[] cs = Physics.OverlapSphere(transform.position, info.scanRadius);
        foreach (Collider c in cs)
        {
            if (c.tag == "BaseCharacter")
            {
                var label = c.GetComponent<CharacterLabel>();
                if (label == null || label.target == this)
                    continue;
                var character = label.target;
                if (!character.IsAlive())
                    continue;
                // Only characters of the other side are candidates; excludeTypes then filters
                // them.
                if (character.combat_flag != combat_flag)
                {
                    AddCharacterToScanList(character);
                }
            }
        }
    }

    protected void AddCharacterToScanList(BaseCharacter character)
    {
        // CheckTarget returns true for an excluded type, so the add happens only on false.
        if (!CheckTarget(character.characterType))
        {
            scanList.Add(character);
        }
    }

    public virtual void Attack()
    {
        _unit_state = Unit_State.Attack;
        // The comparison is strict: with attackRate 1 and the last shot at 10.0, the next leaves
        // only once Time.time exceeds 11.0, and calls in between only set the Attack state.
        if (Time.time - lastAttackTime > info.baseAttribute.attackRate)
        {
            lastAttackTime = Time.time;

            var clone = Instantiate(bulletPrefab, muzzle.position, Quaternion.identity);
            // The bullet receives the shooter, the current target and the unmodified attribute
            // damage.
            clone.Init(this, target, info.baseAttribute.damage);
            //fireEffect
            if (fireEffect != null)
            {
                fireEffect.Play();
            }
            PlayFireSound();
            InvokeShoot();
        }
    }
    public virtual bool Aiming()
    {
        var to = (target.center.position - center.position).normalized;
        // Turns at most rotSpeed*fixedDeltaTime radians per step toward the target's center, e.g.
        // rotSpeed 3 at 0.02 s turns 0.06 rad.
        var newForward = Vector3.RotateTowards(transform.forward, to, info.rotSpeed * Time.fixedDeltaTime, 0);
        transform.rotation = Quaternion.LookRotation(newForward);
        // True once facing is within about 8 degrees (dot >= 0.99), so a wide starting angle costs
        // several steps before the first shot.
        return Vector3.Dot(transform.forward, to) >= aimingThreshold;
    }
    protected void AddBloodBar()
    {
        var barObject = GameObject.Instantiate(bloodBar, new Vector3(0, -500, 0), bloodBar.transform.rotation);
        barObject.GetComponent<BloodBar>().Init(this);
    }
    public override void Die()
    {
        // State and onCharacterDie go out before the components are switched off.
        _unit_state = Unit_State.Dead;
        if (fireEffect != null)
        {
            fireEffect.Stop();
        }
        InvokeDie();
        if (agent.isActiveAndEnabled) agent.enabled = false;
        // Disabling the BoxCollider keeps the dead unit out of other units' OverlapSphere scans;
        // the object must have a BoxCollider.
        GetComponent<BoxCollider>().enabled = false;
        // Disabled so FixedUpdate stops and Die does not run again on the next step.
        enabled = false;
        if (dieEffect != null)
        {
            // Needs a child named Point whenever dieEffect is set.
            var pos = transform.Find("Point").transform.position;
            Instantiate(dieEffect, pos, Quaternion.identity);
        }
        if (dieSounds.Length > 0&&GameSetting.Instance.AudioEffectSwitch)
        {
            audioSource.clip = dieSounds[UnityEngine.Random.Range(0, dieSounds.Length)];
            audioSource.Play();
        }
        // The object stays for dieTime seconds, 3 by default, so the effect and sound can play.
        Destroy(gameObject, dieTime);
    }

    protected void InvokeSpawn()
    {
        EventModule.fireOut("onCharacterSpawn", this);
    }
    protected void InvokeShoot()
    {
        EventModule.fireOut("onCharacterShoot", this);
    }
    protected void InvokeDie()
    {
        EventModule.fireOut("onCharacterDie", this);
    }
    public void Init(BaseInfo baseInfo,NetworkPlayer player,string netId, Net_CharacterInfo info)
    {
        // Init(baseInfo) already copies and initializes info; the network record is then applied
        // over it and init runs again. combat_flag must be set before either overload, because it
        // picks the station.
        Init(baseInfo);
        this.netId = netId;
        this.player = player;
        this.info.SetInfo(info);
        this.info.init();
    }
    public void Init(BaseInfo info)
    {
        if (this.combat_flag == GlobalDefine.Flags.FRIEND)
        {
            this.station = BattleManager.instance.enemyStation;
        }
        else
        {
            this.station = BattleManager.instance.friendStation;
        }
        this.info.SetInfo(info);
        this.info.init();
        InvokeSpawn();
    }
    protected bool CheckTarget(CharacterType type)
    {
        // Linear search of excludeTypes; true means the type is excluded.
        for (int i = 0; i < excludeTypes.Count; i++)
        {
            if (excludeTypes[i] == type)
                return true;
        }
        return false;
    }

    protected void PlayFireSound()
    {
        if (GameSetting.Instance.AudioEffectSwitch )
        {
            // Returns silently when no fire clips are set; Play is called only when nothing is
            // already playing.
            if (FireSound.Length < 1)
                return;
            audioSource.clip = FireSound[UnityEngine.Random.Range(0, FireSound.Length)];
            if (!audioSource.isPlaying)
                audioSource.Play();
        }
    }
    public void OnClick()
    {
        if(InformationBar.Instance!=null)
            InformationBar.Instance.ShowCharacterDes(info);
    }
}
