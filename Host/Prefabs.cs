// The host program's prefabs (not part of the game): what Unity's prefab files held, built in code and
// registered under the Resources path the game loads them by. Templates never wake; Instantiate copies them.
using System;
using UnityEngine;

namespace Host
{
	public static class Prefabs
	{
		static readonly Type[] s_cardClasses = {
			typeof(CardHQ), typeof(SoldierCard), typeof(JesterCard), typeof(BerserkerCard), typeof(LeaderCard),
			typeof(TankerCard), typeof(SniperCard), typeof(HealerCard), typeof(LegendaryCard) };

		public static void Register()
		{
			UnitData units = (UnitData)XmlManager.LoadInstanceAsXml("Xml/UnitData", typeof(UnitData));
			foreach (Unit unit in units.units)
			{
				Unit u = unit;
				Engine.RegisterPrefab("Prefab/Card/" + u.name + "Card", () => Card(u));
			}
			foreach (string name in new[] { "Error", "SelectCard", "UpgradeCard", "PlaceCard" })
				Engine.RegisterPrefab("Sound/Effect/" + name, () => SoundObject(name));
			foreach (string name in new[] { "bgm_Menu", "bgm_DrumOfWar" })
				Engine.RegisterPrefab("Sound/BGM/Prefab/" + name, () => SoundObject(name));
		}

		/// <summary>A card: its *Card class (by unit type), a GUITexture, the child Cost (GUIText), tag Card.</summary>
		static GameObject Card(Unit unit)
		{
			GameObject go = new GameObject(unit.name + "Card");
			go.tag = "Card";
			GUITexture tex = go.AddComponent<GUITexture>();
			tex.pixelInset = new Rect(0, 0, 96, 128);
			Card card = (Card)go.AddComponent(s_cardClasses[unit.type]);
			card.deckBuilderCardTexture = Scenes.Placeholder("deckBuilderCardTexture", 192, 256);
			card.cardTexture = Scenes.Placeholder("cardTexture", 96, 128);
			card.cardBulletTexture = Scenes.Placeholder("cardBulletTexture", 64, 64);
			card.cardBulletReadyTexture = Scenes.Placeholder("cardBulletReadyTexture", 64, 64);
			card.cardBulletLockedTexture = Scenes.Placeholder("cardBulletLockedTexture", 64, 64);
			card.unit = Resources.Load("Prefab/CardObjects/" + unit.name, typeof(GameObject)) as GameObject;
			Scenes.Text("Cost", go.transform, 0, 0, 16, 0.1f);
			return go;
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
