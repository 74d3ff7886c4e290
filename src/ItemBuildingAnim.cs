/*
 * Shows an animated building sprite inside a menu. RefreshData takes the building's prefab from
 * the object pool, choosing a low- or normal-quality folder by the quality setting. It parents the
 * prefab here, places and scales it from per-type, per-level size tables, and plays the level's
 * idle clip. A child attachment, if present, gets the same scale and sits at the sprite's trigger
 * point. Every sprite gets a material on the menu shader with its own texture, and Update rebuilds
 * that material whenever the renderer's shader differs.
 */
using UnityEngine;
using AutoGenerate.Data;
using System;
using AutoGenerate.Type;


class ItemBuildingAnim : ItemBase
{
	/// <summary>
	/// Per-level placement read from the size tables: scaleX and scaleY go to the sprite's scale,
	/// posX, posY and posZ to the cell's local position.
	/// </summary>
	struct BuildingSizeData{
		public float scaleX;
		public float scaleY;
		public float posX;
		public float posY;
		public float posZ;
	
	};
	/// <summary>
	/// Main sprite of the pooled prefab, set only when the loaded cell carries a tk2dAnimatedSprite
	/// component.
	/// </summary>
	tk2dAnimatedSprite _animatedSprite;
	tk2dAnimatedSprite _attachedAnimatedSprite;

	/// <summary>
	/// Child named after the resource plus "Attachment". It is set only when the prefab has
	/// children and is cleared on every type change.
	/// </summary>
	private GameObject _attachment;

	/// <summary>
	/// The resource name and path are kept from the last load, so the old cell goes back to the
	/// pool under the same key it was created with.
	/// </summary>
	string _buildingResourceName;
	string _spriteAssetPath;
	/// <summary>
	/// Defaults to 0, so a first call with type 0 loads no prefab.
	/// </summary>
	int _buildingType;

	/// <summary>
	/// Loads a prefab only when the type differs from the last call. A level change alone replays
	/// the idle clip, rebuilds the materials and places the attachment again.
	/// </summary>
	public void RefreshData( int buildingType, int level)
	{
		if (_buildingType != buildingType)
		{
			_buildingType = buildingType;
			string spriteAssetPath;
			// The new path is stored in _spriteAssetPath only after the old cell is released,
			// because the release needs the old path.
			if (ConfigManager.Instance.QualitySetting == ConfigManager.QualityLevel.Low)
				spriteAssetPath = "Building/tkDataLow/Sprite/";
			else
				spriteAssetPath = "Building/tkData/Sprite/";
			if (_animatedSprite != null)
			{
				// The cell is detached before it goes back to the pool so the pooled object no
				// longer follows this item's transform.
				_animatedSprite.gameObject.transform.parent = null;
				ObjectPoolManager.Instance.RemoveObject(_spriteAssetPath + _buildingResourceName, _animatedSprite.gameObject);
			}
			// Both are cleared before loading, so a prefab without children keeps no attachment
			// from the previous building.
			_attachedAnimatedSprite = null;
			_attachment = null;
			
			// The pool key is folder plus the AnimationBaseName from the building definitions, and
			// the attachment child is found by the same base name.
			_buildingResourceName = CharacterDefineData.Instance.Manager.BuildingDefinesData.GetPropertyByKeyName((BuildingType)buildingType).AnimationBaseName;
			_spriteAssetPath = spriteAssetPath;
			GameObject cell = ObjectPoolManager.Instance.CreateObject(spriteAssetPath +_buildingResourceName);
			if (cell != null) 
			{
				
				var meshRenders = cell.GetComponentsInChildren<MeshRenderer>();
				foreach (var mesh in meshRenders)
				{
					mesh.gameObject.layer = 0;
				}
				// The cell is parented first and then reset to the local origin at unit scale, so
				// no position or scale left from the pool carries over.
				cell.transform.parent = this.transform;
				cell.transform.localPosition = Vector3.zero;
				cell.transform.localScale = Vector3.one;
				_animatedSprite = cell.GetComponent("tk2dAnimatedSprite") as tk2dAnimatedSprite;

				if(_animatedSprite != null)
				{
					// The size table's position replaces the zero position just set. The table's
					// scale goes on the sprite, and CaculateScale's uniform factor goes on the
					// transform.
					BuildingSizeData data = GetBuildingSize(buildingType, level);
					cell.transform.localPosition = new Vector3(data.posX, data.posY, data.posZ);
					_animatedSprite.scale = new Vector3(data.scaleX , data.scaleY);

					float scale = CaculateScale();
					cell.transform.localScale = new Vector3(scale, scale, scale);
					// Any child at all is taken as the sign that the named attachment exists.
					if (cell.transform.GetChildCount() > 0)
					{
						_attachment =  cell.transform.Find(_buildingResourceName + "Attachment").gameObject;
						_attachedAnimatedSprite = _attachment.GetComponent("tk2dAnimatedSprite") as tk2dAnimatedSprite;
						if(_attachedAnimatedSprite != null) {
							_attachedAnimatedSprite.scale = new Vector3(data.scaleX , data.scaleY);
						}
						else {
							// An attachment without its own animated sprite is tilted 315 degrees
							// about X instead of being scaled.
							_attachment.transform.rotation = Quaternion.Euler (315f, 0f, 0f);
						}
						// The attachment sits at the main sprite's trigger point, moved -2 along
						// Z.
						_attachment.transform.localPosition = GetTrigerrPos() + new Vector3(0, 0, -2);
					}
				}


			}

		}
		// Levels of 0 or below play the first clip: level 0 plays "Idle_1", level 3 plays
		// "Idle_3". GetBuildingSize does its own clamp, because it runs before this one.
		if(level <= 0)
		{
			level = 1;
		}

		if (_animatedSprite != null) {
			_animatedSprite.Play("Idle_" + level, 1f ,true);
			// Each call makes a new material that carries the sprite's current main texture onto
			// the menu shader.
			Material mat = new Material (Shader.Find("Custom/PremulVertexColorInMenu"));
			mat.SetTexture("_MainTex",_animatedSprite.renderer.material.GetTexture("_MainTex"));
			_animatedSprite.renderer.material = mat;
		}
		if (_attachedAnimatedSprite != null) {
			_attachedAnimatedSprite.Play("Idle_" + level, 1f ,false);
			Material mat = new Material (Shader.Find ("Custom/PremulVertexColorInMenu"));
			mat.SetTexture ("_MainTex", _attachedAnimatedSprite.renderer.material.GetTexture ("_MainTex"));
			_attachedAnimatedSprite.renderer.material = mat;
		}
		if (_attachment != null) {
			// The trigger point is read from the main sprite, so the attachment is placed again
			// after the clip and material have changed.
			_attachment.transform.localPosition = GetTrigerrPos() + new Vector3(0, 0, -2);
		}
	}

	/// <summary>
	/// Rebuilds each material with the same shader and texture as RefreshData whenever the renderer
	/// no longer uses that shader.
	/// </summary>
	void  Update()
	{
       // The check uses sharedMaterial, so no material instance is made just to compare. It runs
       // every frame, so any other shader put on these renderers is replaced on the next Update,
       // and the texture carries over.
       if (_animatedSprite != null && _animatedSprite.renderer.sharedMaterial.shader != Shader.Find("Custom/PremulVertexColorInMenu")) {

			Material mat = new Material (Shader.Find("Custom/PremulVertexColorInMenu"));
			mat.SetTexture("_MainTex",_animatedSprite.renderer.sharedMaterial.GetTexture("_MainTex"));
			_animatedSprite.renderer.material = mat;
		}
		if (_attachedAnimatedSprite != null && _attachedAnimatedSprite.renderer.sharedMaterial.shader != Shader.Find("Custom/PremulVertexColorInMenu"))
		{
			Material mat = new Material (Shader.Find("Custom/PremulVertexColorInMenu"));
			mat.SetTexture("_MainTex",_attachedAnimatedSprite.renderer.sharedMaterial.GetTexture("_MainTex"));
			_attachedAnimatedSprite.renderer.material = mat;
		}
	}

	/// <summary>
	/// Turns the sprite's triggerPos fractions into a local offset. Corner differences give the
	/// sprite's extents, which are multiplied by the fractions along the transform's up and right,
	/// and flipped sprites swap the corner pairs. For an unflipped sprite with corners x=0, y=40,
	/// z=0, w=60 and triggerPos (0.5, 0.25), the result is up*15 + right*20. _animatedSprite must
	/// be set before this is called.
	/// </summary>
	private Vector3 GetTrigerrPos()
	{
		Vector4 posCorner = _animatedSprite.GetPositionCorner() ;
		Vector2 posTriggerPos = _animatedSprite.triggerPos;
		if (_animatedSprite.flipped)
		{
			return (posCorner.x - posCorner.y) * posTriggerPos.y  * _animatedSprite.transform.up 
				+ (posCorner.z - posCorner.w) * posTriggerPos.x * _animatedSprite.transform.right;
		}
		else
		{
			return (posCorner.w - posCorner.z) * posTriggerPos.y  * _animatedSprite.transform.up 
				+ (posCorner.y - posCorner.x) * posTriggerPos.x * _animatedSprite.transform.right;
		}
	}
	/// <summary>
	/// Returns 18 divided by the building's BuildSize after per-type changes. Wall and ManaStorage
	/// use a fixed 16, Trap and Tower1, Tower3 and Tower4 double the size, and Camp halves it. A
	/// Camp of size 4 becomes 2, which gives 9, and a Wall gives 18/16 = 1.125.
	/// </summary>
	private float CaculateScale()
	{
		BuildingDefines _define = CharacterDefineData.Instance.Manager.BuildingDefinesData.GetPropertyByKeyName((BuildingType)_buildingType);
		float size = _define.BuildSize;

		// The zero check comes before the overrides, so any type whose BuildSize is 0, Wall and
		// ManaStorage included, gets a scale of 0 and no division by zero.
		if (size == 0f)
		{
			return 0f;
		}
		if (_buildingType == (int)BuildingType.Wall)
			size = 16f;
		if (_buildingType == (int)BuildingType.ManaStorage)
			size = 16f;
		if (_buildingType == (int)BuildingType.Trap)
			size *= 2f;
		if (_buildingType == (int)BuildingType.Camp)
			size *= 0.5f;
		if (_buildingType == (int)BuildingType.Tower1)
			size *= 2f;
		if (_buildingType == (int)BuildingType.Tower3)
			size *= 2f;
		if (_buildingType == (int)BuildingType.Tower4)
			size *= 2f;
		return 18f / size;
	}

		

	/// <summary>
	/// Reads the per-level row from the size table that matches the building type, and treats
	/// levels of 0 or below as level 1. Any type without a case throws ArgumentOutOfRangeException,
	/// so a new building type needs a case here before RefreshData can show it.
	/// </summary>
	private BuildingSizeData GetBuildingSize(int buildingType, int level)
	{
		if(level <= 0)
		{
			level = 1;
		}

		BuildingSizeData data = new BuildingSizeData();
		switch((BuildingType)buildingType)
		{
		case BuildingType.Main:
			MainBuildingSizeProperty main = CharacterDefineData.Instance.Manager.MainBuildingSizePropertyData.GetPropertyByKeyName(level);
			data.scaleX = main.ScaleX;
			data.scaleY = main.ScaleY;
			data.posX = main.PosX;
			data.posY = main.PosY;
			data.posZ = main.PosZ;
			break;
		case BuildingType.ResearchCenter:
			ResearchCenterSizeProperty research = CharacterDefineData.Instance.Manager.ResearchCenterSizePropertyData.GetPropertyByKeyName(level);
			data.scaleX = research.ScaleX;
			data.scaleY = research.ScaleY;
			data.posX = research.PosX;
			data.posY = research.PosY;
			data.posZ = research.PosZ;
			break;
		case BuildingType.AllianceCenter:
			AllianceCenterSizeProperty alliance = CharacterDefineData.Instance.Manager.AllianceCenterSizePropertyData.GetPropertyByKeyName(level);
			data.scaleX = alliance.ScaleX;
			data.scaleY = alliance.ScaleY;
			data.posX = alliance.PosX;
			data.posY = alliance.PosY;
			data.posZ = alliance.PosZ;
			break;
		case BuildingType.GoldMine:
			GoldMineSizeProperty goldMine = CharacterDefineData.Instance.Manager.GoldMineSizePropertyData.GetPropertyByKeyName(level); 
			data.scaleX = goldMine.ScaleX;
			data.scaleY = goldMine.ScaleY;
			data.posX = goldMine.PosX;
			data.posY = goldMine.PosY;
			data.posZ = goldMine.PosZ;
			break;
		case BuildingType.ManaSource:
			ManaSourceSizeProperty manaSource = CharacterDefineData.Instance.Manager.ManaSourceSizePropertyData.GetPropertyByKeyName(level); 
			data.scaleX = manaSource.ScaleX;
			data.scaleY = manaSource.ScaleY;
			data.posX = manaSource.PosX;
			data.posY = manaSource.PosY;
			data.posZ = manaSource.PosZ;
			break;
		case BuildingType.GoldStorage:
			GoldStorageSizeProperty goldStorage = CharacterDefineData.Instance.Manager.GoldStorageSizePropertyData.GetPropertyByKeyName(level); 
			data.scaleX = goldStorage.ScaleX;
			data.scaleY = goldStorage.ScaleY;
			data.posX = goldStorage.PosX;
			data.posY = goldStorage.PosY;
			data.posZ = goldStorage.PosZ;
			break;
		case BuildingType.ManaStorage:
			ManaStorageSizeProperty manaStorage = CharacterDefineData.Instance.Manager.ManaStorageSizePropertyData.GetPropertyByKeyName(level); 
			data.scaleX = manaStorage.ScaleX ;
			data.scaleY = manaStorage.ScaleY ;
			data.posX = manaStorage.PosX;
			data.posY = manaStorage.PosY;
			data.posZ = manaStorage.PosZ;
			break;
		case BuildingType.Barracks:
			BarracksSizeProperty barrack = CharacterDefineData.Instance.Manager.BarracksSizePropertyData.GetPropertyByKeyName(level); 
			data.scaleX = barrack.ScaleX;
			data.scaleY = barrack.ScaleY;
			data.posX = barrack.PosX;
			data.posY = barrack.PosY;
			data.posZ = barrack.PosZ;
			break;
		case BuildingType.Camp:
			CampSizeProperty camp = CharacterDefineData.Instance.Manager.CampSizePropertyData.GetPropertyByKeyName(level); 
			data.scaleX = camp.ScaleX;
			data.scaleY = camp.ScaleY;
			data.posX = camp.PosX;
			data.posY = camp.PosY;
			data.posZ = camp.PosZ;
			break;
		case BuildingType.Shrine:
			ShrineSizeProperty shrine = CharacterDefineData.Instance.Manager.ShrineSizePropertyData.GetPropertyByKeyName(level); 
			data.scaleX = shrine.ScaleX;
			data.scaleY = shrine.ScaleY;
			data.posX = shrine.PosX;
			data.posY = shrine.PosY;
			data.posZ = shrine.PosZ;
			break;
		case BuildingType.Tower1:
			Tower1SizeProperty tower_1 = CharacterDefineData.Instance.Manager.Tower1SizePropertyData.GetPropertyByKeyName(level); 
			data.scaleX = tower_1.ScaleX;
			data.scaleY = tower_1.ScaleY;
			data.posX = tower_1.PosX;
			data.posY = tower_1.PosY;
			data.posZ = tower_1.PosZ;
			break;
		case BuildingType.Tower2:
			Tower2SizeProperty tower_2 = CharacterDefineData.Instance.Manager.Tower2SizePropertyData.GetPropertyByKeyName(level); 
			data.scaleX = tower_2.ScaleX;
			data.scaleY = tower_2.ScaleY;
			data.posX = tower_2.PosX;
			data.posY = tower_2.PosY;
			data.posZ = tower_2.PosZ;
			break;
		case BuildingType.Tower3:
			Tower3SizeProperty tower_3 = CharacterDefineData.Instance.Manager.Tower3SizePropertyData.GetPropertyByKeyName(level); 
			data.scaleX = tower_3.ScaleX;
			data.scaleY = tower_3.ScaleY;
			data.posX = tower_3.PosX;
			data.posY = tower_3.PosY;
			data.posZ = tower_3.PosZ;
			break;
		case BuildingType.Tower4:
			Tower4SizeProperty tower_4 = CharacterDefineData.Instance.Manager.Tower4SizePropertyData.GetPropertyByKeyName(level); 
			data.scaleX = tower_4.ScaleX;
			data.scaleY = tower_4.ScaleY;
			data.posX = tower_4.PosX;
			data.posY = tower_4.PosY;
			data.posZ = tower_4.PosZ;
			break;
		case BuildingType.Tower5:
			Tower5SizeProperty tower_5 = CharacterDefineData.Instance.Manager.Tower5SizePropertyData.GetPropertyByKeyName(level); 
			data.scaleX = tower_5.ScaleX;
			data.scaleY = tower_5.ScaleY;
			data.posX = tower_5.PosX;
			data.posY = tower_5.PosY;
			data.posZ = tower_5.PosZ;
			break;
		case BuildingType.Tower6:
			Tower6SizeProperty tower_6 = CharacterDefineData.Instance.Manager.Tower6SizePropertyData.GetPropertyByKeyName(level); 
			data.scaleX = tower_6.ScaleX;
			data.scaleY = tower_6.ScaleY;
			data.posX = tower_6.PosX;
			data.posY = tower_6.PosY;
			data.posZ = tower_6.PosZ;
			break;
		case BuildingType.Tower7:
			Tower7SizeProperty tower_7 = CharacterDefineData.Instance.Manager.Tower7SizePropertyData.GetPropertyByKeyName(level); 
			data.scaleX = tower_7.ScaleX;
			data.scaleY = tower_7.ScaleY;
			data.posX = tower_7.PosX;
			data.posY = tower_7.PosY;
			data.posZ = tower_7.PosZ;
			break;
		// Walls and the four trap types have no size table and share a fixed 20x20 scale at the
		// origin for every level.
		case BuildingType.Wall:
		case BuildingType.Trap:
		case BuildingType.HeavyTrap:
		case BuildingType.FogTrap:
		case BuildingType.FrostTrap:
			data.scaleX = 20f;
			data.scaleY = 20f;
			data.posX = 0f;
			data.posY = 0f;
			data.posZ = 0f;

			break;
		case BuildingType.WorkerShack:
			WorkerShackSizeProperty workerShack = CharacterDefineData.Instance.Manager.WorkerShackSizePropertyData.GetPropertyByKeyName(level); 
			data.scaleX = workerShack.ScaleX;
			data.scaleY = workerShack.ScaleY;
			data.posX = workerShack.PosX;
			data.posY = workerShack.PosY;
			data.posZ = workerShack.PosZ;
			break;
		case BuildingType.Arena:
			ArenaSizeProperty arena = CharacterDefineData.Instance.Manager.ArenaSizePropertyData.GetPropertyByKeyName(level); 
			data.scaleX = arena.ScaleX;
			data.scaleY = arena.ScaleY;
			data.posX = arena.PosX;
			data.posY = arena.PosY;
			data.posZ = arena.PosZ;
			break;
		case BuildingType.LuckyHouse:
			LuckyHouseSizeProperty luckyHouse = CharacterDefineData.Instance.Manager.LuckyHouseSizePropertyData.GetPropertyByKeyName(level); 
			data.scaleX = luckyHouse.ScaleX;
			data.scaleY = luckyHouse.ScaleY;
			data.posX = luckyHouse.PosX;
			data.posY = luckyHouse.PosY;
			data.posZ = luckyHouse.PosZ;
			break;
		default:
			throw new ArgumentOutOfRangeException("buildingType");
		}
		return data;
	}
}
