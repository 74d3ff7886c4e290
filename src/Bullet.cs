/*
 * Models a projectile unit. Its constructor reads speed and air resistance from the bullet
 * property table, keyed by the bullet's numeric name. Init builds the scene object and a
 * ControllerBullet aimed at the end position. FireTarget starts that controller and stores a
 * callback, which CallBulletEnd later invokes with the target building and end position.
 * SetUnitTargets fixes damage by folding the firer's critical-hit buff into the stored per-attack
 * value, and GetBulletDamagePerAttack reads it and adds a hero- or soldier-specific bonus.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using AutoGenerate.Type;

public class Bullet : Unit
{
	/// <summary>
	/// Empty parent object that holds the UnitObj component and is the object shown or hidden by
	/// SetVisiable; the instantiated prefab hangs under it.
	/// </summary>
	protected UnityEngine.GameObject bullet = null;
	protected UnityEngine.GameObject animNode = null;  //余量控制
	
	public Vector3 _startPos = new Vector3 (0.0f, 0.0f, 0.0f);
	public Vector3 _endPos = new Vector3 (0.0f, 0.0f, 0.0f);
	
	public bool IsAlive = false;
	
	protected DelBulletEnd _delBulletEnd = null;
	public delegate void DelBulletEnd (BuildingBase target, Vector3 pos);
	protected Unit _firerUnit = null;
	protected BuildingBase TargetBuilding;
	protected List<Unit> _UnitTarget;
	
	/// <summary>
	/// Both damage values are kept as byte arrays through BufferBite and decoded on every read;
	/// before any value is set, the getter returns 0.
	/// </summary>
	private float _bulletDpa
	{
		set {
			_bulletDpaBytes = BufferBite.Bite(value);	
		}
		get {
			if(_bulletDpaBytes == null)
				return 0.0f;
			return BufferBite.DebiteFloat(_bulletDpaBytes);
		}
		
	}
	
	private float _bulletDpaBase
	{
		set {
			_bulletDpaBaseBytes = BufferBite.Bite(value);	
		}
		get {
			if(_bulletDpaBaseBytes == null)
				return 0.0f;
			return BufferBite.DebiteFloat(_bulletDpaBaseBytes);
		}
		
	}
	
	private byte[] _bulletDpaBytes = null;
	private byte[] _bulletDpaBaseBytes = null;
	
	readonly int _bulletName; //obj名字
	public SoldierSniper Soldier;
	/// <summary>
	/// The start speed. 水平方向初始速度
	/// 子弹起始斜向速度
	/// </summary>
	private float _startSpeed;
	/// <summary>
	/// <para>The wind resistance. 水平阻力</para>
	/// <para>阻力系数</para>
	/// </summary>
	private float _windResistance;
	protected ControllerBullet _controllerBullet;
	
	public float StartSpeed {
		get {
			return _startSpeed;
		}
	}	
	
	public float WindResistance {
		get {
			return _windResistance;
		}
	}
	
	public int BulletName {
		get {
			return _bulletName;
		}
	}
	
	public Unit FirerUnit {
		get {
			return _firerUnit;
		}
		set {
			_firerUnit = value;
		}
	}
	
	public List<Unit> UnitTargets {
		get {
			return _UnitTarget;
		}
	}
	public float Gravity = -98.0f;
	public UnityEngine.Vector3 LandingPos = UnityEngine.Vector3.zero;
	
	/// <summary>
	/// The name must be stored before InitBulletProperty runs, because that lookup is keyed by
	/// _bulletName.
	/// </summary>
	public Bullet (Role role, Vector3 startPos, Vector3 endPos, int row, int col,int bulletName) : base (role, startPos,row,col, Unit.UnitType.Bullet, false)//子弹
	{
		this._bulletName = bulletName;
		_startPos = startPos;
		_endPos = endPos;
		IsAlive = true;
		
		InitBulletProperty();		
	}
	public override int RecoverHpByBasePercntage (float percntage)
	{		
		return 0; //流弹不能治疗
	}
	/// <summary>
	/// The type argument is ignored. The sprite must come first because CreateController passes the
	/// _unitObj it creates, and the finished controller is then handed back to that UnitObj.
	/// </summary>
	public override void Init(int type)
	{
		CreateSpriteAnimation(_startPos);
		CreateController();
		this._unitObj.controller = this._controller;	
	}
	
	public override void Dismantle ()
	{
		base.Dismantle ();
		_delBulletEnd = null;
	}
	
	/// <summary>
	/// Loads the prefab named after the bullet enum from the resource path and places a clone at
	/// pos facing the main camera. It wraps the clone in an empty same-named parent on the Game
	/// layer, which carries the UnitObj registered with the unit manager.
	/// </summary>
	protected override void CreateSpriteAnimation (Vector3 pos)
	{ 
		animNode = Resources.Load (UnitResourcePath + UnitResourceName)as GameObject; //资源
		animNode = UnityEngine.Object.Instantiate (animNode, pos, Camera.mainCamera.transform.rotation) as GameObject;
		bullet = new GameObject(animNode.name);
		bullet.layer = LayerMask.NameToLayer("Game");
		animNode.layer = LayerMask.NameToLayer("Game");
		
		bullet.transform.position = pos; 
		bullet.transform.rotation = Camera.mainCamera.transform.rotation;
		animNode.transform.parent = bullet.transform;
		_unitObj = bullet.AddComponent<UnitObj> ();
		_unitObj.unit = this;
		Level.Instance.unitManager.AddUnit (_unitObj);
		// Applies a hidden state that was set before these objects existed.
		if(!isVisiable)
			SetVisiable(false);
	}
	
	public override void SetVisiable (bool visiable, bool child = false)
	{
		isVisiable = visiable;
		if (isVisiable) {
			bullet.SetActiveRecursively (true);
		} else {
			bullet.SetActiveRecursively (false);
		}
	}
	
	public override void SetScale (float s)
	{
	}
	
	public override void UpdateTopHintPosition ()
	{
		//Nothing
	}
	public override void UpdateTopOffset ()
	{
		//Nothing
	}   
	
	public virtual void SetStartEndPos (Vector3 startPos, Vector3 endPos)
	{
		this._startPos = startPos;
		this._endPos = endPos;
	}
	
	/// <summary>
	/// Base bullets report no position change; subclasses override this to move p over dt.
	/// </summary>
	public virtual bool GetBulletPosition(ref Vector3 p, float dt)
	{
		//Do Nothing
		return false;
	}
	
	protected override void CreateController ()
	{
		// Both fields point to the same controller, so calls through either act on it.
		_controller = _controllerBullet = new ControllerBullet (_unitObj, _endPos);
	}
	/// <summary>
	/// Pushes the current _endPos into the controller; call it after SetStartEndPos for a new end
	/// point to take effect.
	/// </summary>
	public void UpdateController(){
		_controllerBullet.TargetPos = _endPos;
	}
	protected void InitBulletProperty(){
		
		_startSpeed = CharacterDefineData.Instance.Manager.
			BulletPropertyData.GetPropertyByKeyName((AutoGenerate.Type.BulletName)_bulletName).BulletSpeed;
		_windResistance = CharacterDefineData.Instance.Manager.
			BulletPropertyData.GetPropertyByKeyName((AutoGenerate.Type.BulletName)_bulletName).AirResistance;
	}
	public void SetSpeed(float sp){
		this._startSpeed = sp;
	}
	/// <summary>
	/// Command 1 starts the flight. Passing a null target keeps any building stored by an earlier
	/// call.
	/// </summary>
	public virtual void FireTarget (DelBulletEnd del = null,BuildingBase target = null)
	{
		_controllerBullet.Command (1);
		_delBulletEnd = del;
		if(target != null)
			this.TargetBuilding = target;
	}
	public void CallBulletEnd ()
	{
		// With no callback, reaching the end has no effect here. Dismantle clears the callback so
		// a removed bullet stops reporting.
		if (_delBulletEnd != null)
			_delBulletEnd (TargetBuilding, _endPos);
	}
	
	protected override  string UnitResourceName {
		get {
			// The enum name doubles as the prefab file name under the Fx path.
			return ((AutoGenerate.Type.BulletName)_bulletName).ToString();
		}
	}
	protected override string UnitResourcePath {
		get {
			return "Unit/Bullets/Fx/";
		}
	}
	
	protected virtual float xSpeed ()
	{
		//Nothing
		return 0;
	}
	
	protected virtual float ySpeed ()
	{
		//Nothing
		return 0;
	}
	
	public virtual void PlayWithRotation (Unit.UnitAnimationState state, Vector3 dir)
	{
	 	//nothing	
	}
	
	/// <summary>
	/// 子弹最后造成的伤害计算。
	/// </summary>
	/// <returns>
	/// The bullet damage per attack.
	/// </returns>
	/// <param name='target'>
	/// Target.
	/// </param>
	public float GetBulletDamagePerAttack(Unit target)
	{
		float buffValue = 0;
		// Any non-hero target, buildings included, uses the soldier bonus type. The bonus is read
		// between CheckBuff and CheckOver and applies only when positive. For example, dpa 100,
		// base 80 and a 0.5 buff give 100 + 80 × 0.5 = 140.
		UnitBuff.BuffType targetHurtBuffType = UnitBuff.BuffType.ExtraHurtToSoldier;
		if(target.GetUnitType == Unit.UnitType.Hero)
			targetHurtBuffType = UnitBuff.BuffType.ExtraHurtToHero;
		
		// Needs FirerUnit set, since every read goes through its buff manager.
		_firerUnit.unitBuffManager.CheckBuff(targetHurtBuffType);
		float tempBuffValue = _firerUnit.unitBuffManager.GetBuffAddedValueFromChecker(targetHurtBuffType);
		if(tempBuffValue > 0)
		{
			buffValue = _bulletDpaBase * tempBuffValue;
		}
		_firerUnit.unitBuffManager.CheckOver(targetHurtBuffType);
		return this._bulletDpa + buffValue;
	}
	
	public void SetUnitTargets(List<Unit> targets, float dpa, float dpaBase)
	{
		this._UnitTarget = targets;
		// The critical-hit share is fixed once here, from the value the firer's buff manager
		// currently reports. For example, dpa 50, base 40 and a 0.25 value store 60, while base 40
		// is kept separately for the per-target bonus.
		this._bulletDpa = dpa + 
			dpaBase * this._firerUnit.unitBuffManager.GetBuffAddedValueFromChecker(UnitBuff.BuffType.CriticalHit);
		this._bulletDpaBase = dpaBase;
	}
	
}
