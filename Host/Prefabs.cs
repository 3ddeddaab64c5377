// The host program's prefabs (not part of the game): what Unity's prefab files held, built in code and
// registered under the Resources path the game loads them by. Templates never wake; Instantiate copies them.
using System;
using UnityEngine;

namespace Host
{
	public static class Prefabs
	{
		static readonly Type[] s_objectClasses = {
			typeof(ObjectHQ), typeof(SoldierObject), typeof(JesterObject), typeof(BerserkerObject), typeof(LeaderObject),
			typeof(TankerObject), typeof(SniperObject), typeof(HealerObject), typeof(CardObjects) };
		static readonly string[] s_props = {
			"Prop", "lava01", "lava02", "lava03", "3seperate_rocks_01", "3tip_rock_01", "3tip_rock_02", "3tip_rock_03",
			"hook_rock_01", "hook_rock_02", "hook_rock_03", "greenMountain1", "new_prop1", "new_prop2", "new_prop3",
			"new_prop4", "new_prop5", "new_prop6", "new_prop7", "new_prop8", "new_prop9", "new_prop10" };
		/// <summary>The board's hex side (HexGrid.HexSideLength): a tile's collider is one hex wide.</summary>
		public const float HexSide = 0.0105f;

		static readonly Type[] s_cardClasses = {
			typeof(CardHQ), typeof(SoldierCard), typeof(JesterCard), typeof(BerserkerCard), typeof(LeaderCard),
			typeof(TankerCard), typeof(SniperCard), typeof(HealerCard), typeof(LegendaryCard) };

		public static void Register()
		{
			UnitData units = (UnitData)XmlManager.LoadInstanceAsXml("Xml/UnitData", typeof(UnitData));
			foreach (Unit unit in units.units)
			{
				Engine.RegisterPrefab("Prefab/Card/" + unit.name + "Card", () => Card(unit));
				Engine.RegisterPrefab("Prefab/CardObjects/" + unit.name, () => Unit(unit));
			}
			foreach (string name in new[] { "HexTile", "HexTile2", "Tile001", "Tile002", "Tile003", "Tile004", "Tile005", "Tile006",
				"Tile007", "Tile008", "Tile009", "Tile010", "Tile011", "Tile012", "Tile013", "Tile014" })
			{
				Engine.RegisterPrefab("Prefab/Tile/" + name, () => Tile(name));
			}
			Engine.RegisterPrefab("Prefab/Tile/TileGlow", () => Model("TileGlow"));
			Engine.RegisterPrefab("Prefab/Relics/LavaRock", Relic);
			foreach (string name in s_props)
			{
				Engine.RegisterPrefab("Prefab/Props/" + name, () => Model(name));
			}
			Engine.RegisterPrefab("Particles/Prefab/DefaultAttack", () => Model("DefaultAttack"));
			Engine.RegisterPrefab("Particles/Prefab/DefaultAura", () => Model("DefaultAura"));
			foreach (string name in new[] { "Error", "SelectCard", "UpgradeCard", "PlaceCard", "PopUp" })
				Engine.RegisterPrefab("Sound/Effect/" + name, () => SoundObject(name));
			foreach (string name in new[] { "bgm_Menu", "bgm_DrumOfWar" })
				Engine.RegisterPrefab("Sound/BGM/Prefab/" + name, () => SoundObject(name));
		}

		/// <summary>A card: its *Card class (by unit type), a GUITexture, a touch listener, the child Cost (GUIText), tag Card.</summary>
		static GameObject Card(Unit unit)
		{
			GameObject go = new GameObject(unit.name + "Card");
			go.tag = "Card";
			GUITexture tex = go.AddComponent<GUITexture>();
			tex.pixelInset = new Rect(0, 0, 96, 128);
			go.AddComponent<TouchListener>();
			Card card = (Card)go.AddComponent(s_cardClasses[unit.type]);
			card.deckBuilderCardTexture = Scenes.Placeholder("deckBuilderCardTexture", 192, 256);
			card.cardTexture = Scenes.Placeholder(unit.name + "Card.cardTexture", 96, 128);
			card.cardBulletTexture = Scenes.Placeholder("cardBulletTexture", 64, 64);
			card.cardBulletReadyTexture = Scenes.Placeholder("cardBulletReadyTexture", 64, 64);
			card.cardBulletLockedTexture = Scenes.Placeholder("cardBulletLockedTexture", 64, 64);
			card.unit = Resources.Load("Prefab/CardObjects/" + unit.name, typeof(GameObject)) as GameObject;
			Scenes.Text("Cost", go.transform, 0, 0, 16, 0.1f);
			return go;
		}

		/// <summary>An object drawn by a mesh renderer (props, glows, effects); nothing is drawn here.</summary>
		static GameObject Model(string name)
		{
			GameObject go = new GameObject(name);
			go.AddComponent<MeshRenderer>();
			return go;
		}

		/// <summary>A board tile: Tile, renderer, a collider one hex wide, touch listener, layer 8.</summary>
		static GameObject Tile(string name)
		{
			GameObject go = Model(name);
			go.layer = 8;
			Tile tile = go.AddComponent<Tile>();
			tile.prvTextPrefab = new GameObject("PrvText");
			tile.prvTextPrefab.AddComponent<TextMesh>();
			Mesh hex = new Mesh();
			hex.vertices = new Vector3[6];
			for (int i = 0; i < 6; i++)
				hex.vertices[i] = Quaternion.Euler(0, 60 * i, 0) * new Vector3(0, 0, HexSide * 0.8660254f);
			go.AddComponent<MeshCollider>().sharedMesh = hex;
			go.AddComponent<TouchListener>();
			return go;
		}

		static GameObject Relic()
		{
			GameObject go = new GameObject("LavaRock");
			go.AddComponent<RelicObject>();
			Model("model").AddComponent<Animation>().transform.parent = go.transform;
			return go;
		}

		/// <summary>
		/// A unit: its *Object class (by unit type; the HQ an ObjectHQ, the legendary weapon a plain CardObjects), an
		/// EffectStruct whose type makes its attack a real effect (melee a teleport, ranged a projectile, the HQ and
		/// the legendary weapon a line), its abilities, children model (with an animation and a mesh) and HP (HealPointBar),
		/// tag Unit.
		/// </summary>
		static GameObject Unit(Unit unit)
		{
			GameObject go = new GameObject(unit.name);
			go.tag = "Unit";
			CardObjects co = (CardObjects)go.AddComponent(s_objectClasses[unit.type]);
			co.m_EffectStruct = new EffectStruct {
				m_Type = unit.type == 0 || unit.type == 8 ? (int)Enum.EffectType.ATTACK_LINE
					: unit.attackRange > 1 ? (int)Enum.EffectType.ATTACK_PROJECTILE : (int)Enum.EffectType.ATTACK_TELEPORT,
				m_PreTime = 0.2f, m_ProjectileTime = 0.4f, m_PostTime = 0.2f };
			co.m_summoningEffect = new EffectStruct();
			co.unitIdForMapEditor = unit.id;
			Abilities(go, unit.id);
			GameObject model = new GameObject("model");
			model.transform.parent = go.transform;
			model.AddComponent<Animation>();
			Model("mesh").transform.parent = model.transform;
			GameObject hp = new GameObject("HP");
			hp.transform.parent = go.transform;
			hp.transform.localPosition = new Vector3(0, 0.02f, 0);
			hp.AddComponent<HealPointBar>();
			Model("hpBar").transform.parent = hp.transform;
			Model("hpBarBase").transform.parent = hp.transform;
			return go;
		}

		/// <summary>
		/// The abilities and auras a unit carries (by unit id; its description in UnitData.xml names them), each with the
		/// effects it shows: on the unit itself a one-off (for an aura, the aura around it); on a target a one-off, one
		/// that stays until the ability takes it off (Stay), or for Link Pain the projectile that carries the shared damage.
		/// </summary>
		static void Abilities(GameObject go, int id)
		{
			const Enum.EffectType Stay = Enum.EffectType.ONE_TILE_STAY_EFFECT;
			switch (id)
			{
				case 6: Ability<AbilityFirstStrike>(go); break;
				case 7: Ability<AbilityAdvClassSynergy>(go); break;
				case 8: Ability<AbilityEvasion>(go); break;
				case 9: Ability<AbilityLinkPain>(go, Enum.EffectType.ATTACK_PROJECTILE).splashFrac = 0.5f; break;
				case 10: Ability<AbilityFrenzy>(go, Stay); break;
				case 11: Ability<AbilityRagingRoar>(go); Ability<AbilityGloat>(go); break;
				case 12: Ability<AuraLeadershipAura>(go, Stay).range = 2; break;
				case 13: Ability<AbilityFearAttack>(go, Stay); break;
				case 14: Ability<AbilityProximitySkin>(go, Stay); break;
				case 15: Ability<AbilitySummoningTaunt>(go); Ability<AuraChannelPain>(go).range = 1; break;
				case 17: Ability<AbilityCripple>(go, Stay); break;
				case 18: Ability<AbilityProximityShy>(go); break;
				case 19: Ability<AbilityHeal>(go); break;
				case 20: Ability<AbilityHealingHands>(go); break;
				case 21: Ability<AbilityHeal>(go); Ability<AbilityOvercharge>(go).m_auraStruct = Effect(Enum.EffectType.AURA); break;
			}
		}

		static T Ability<T>(GameObject go, Enum.EffectType target = Enum.EffectType.ONE_TILE) where T : BaseAbilityController
		{
			T ability = go.AddComponent<T>();
			ability.m_EffectStruct = Effect(ability is BaseAuraController ? Enum.EffectType.AURA : Enum.EffectType.ONE_TILE);
			ability.m_targetEffectStruct = Effect(target);
			return ability;
		}

		static EffectStruct Effect(Enum.EffectType type)
		{
			return new EffectStruct { m_Type = (int)type, m_PreTime = 0.2f, m_ProjectileTime = 0.4f, m_PostTime = 0.2f };
		}

		static GameObject SoundObject(string name)
		{
			GameObject go = new GameObject(name);
			go.AddComponent<AudioSource>().clip = new AudioClip { name = name };
			return go;
		}

		public static AudioSource Sound(string name) { return (AudioSource)Resources.Load("Sound/Effect/" + name, typeof(AudioSource)); }
		public static AudioSource Bgm(string name) { return (AudioSource)Resources.Load("Sound/BGM/Prefab/" + name, typeof(AudioSource)); }
	}
}
