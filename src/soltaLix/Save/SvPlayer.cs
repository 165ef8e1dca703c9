/*
 * Holds a player's nick, currency, score, energy, experience, level and last body, and persists
 * them as one serialized blob under the "SvPlayer" key in StPlayerPrefs. GetObjectData writes each
 * field under a named key, and the serialization constructor reads those same keys back, so the
 * two must stay in step. Load rebuilds a temporary instance from the stored bytes, copies its
 * fields in, then calls Broadcast. Each property setter saves the whole object and notifies
 * listeners only on a real change.
 */
using System;
using System.Runtime.Serialization;

using UnityEngine;

using soltaLix.Serialization.Generic;

namespace soltaLix.Save
{
	[Serializable]
	public class SvPlayer : ISerializable
	{

		public string nick;
		public int cash = 5000;
		public int gold = 5;
		public int score;
		public int energy = 100;
		public int exp;
		public int level;
		public byte lastBody;

		/// <summary>
		/// Field initializers run before this body, so cash, gold and energy already hold 5000, 5
		/// and 100 before any stored value is read over them.
		/// </summary>
		public SvPlayer(SerializationInfo info, StreamingContext context)
		{
			if(info == null) return;
			TryGetValue.TryGetString(info, "nick", ref nick);
			TryGetValue.TryGetInt(info, "cash", ref cash);            TryGetValue.TryGetInt(info, "gold", ref gold);            TryGetValue.TryGetInt(info, "score", ref score);
			TryGetValue.TryGetInt(info, "energy", ref energy);            TryGetValue.TryGetInt(info, "exp", ref exp);
			TryGetValue.TryGetInt(info, "level", ref level);            TryGetValue.TryGetByte(info, "lastBody", ref lastBody);
		}

		public void Init()
		{

		}

		public void Save()
		{
			Debug.Log("Save: SvPlayer");
			StPlayerPrefs.Set("SvPlayer", StSerializer.Serialize(this));
		}

		public void Load()
		{
			Debug.Log("Load: SvPlayer");
			var data = StPlayerPrefs.Get("SvPlayer");
			// If nothing is stored yet, or the entry is empty, the current values, such as the
			// defaults, stay untouched.
			if(data == null) return;
			if(data.Length == 0) return;
			var value = (SvPlayer)StSerializer.Deserialize(data);
			nick = value.nick;
			cash = value.cash;
			gold = value.gold;
			score = value.score;
			energy = value.energy;
			exp = value.exp;
			level = value.level;
            lastBody = value.lastBody;
			// Fields are assigned directly rather than through the properties, so loading neither
			// saves again nor fires the static actions; only Broadcast updates the pairs.
			Broadcast();
		}

		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("nick", nick);            info.AddValue("cash", cash);            info.AddValue("gold", gold);            info.AddValue("score", score);
			info.AddValue("energy", energy);            info.AddValue("exp", exp);
			info.AddValue("level", level);            info.AddValue("lastBody", lastBody);
		}

		public void Broadcast()
		{
			OnStringString.GetPair("PlayerNick").Set(nick);
			OnStringInt.GetPair("PlayerCash").Set(cash);			OnStringInt.GetPair("PlayerGold").Set(gold);			OnStringInt.GetPair("PlayerScore").Set(score);
			OnStringInt.GetPair("PlayerEnergy").Set(energy);			OnStringInt.GetPair("PlayerExp").Set(exp);
			OnStringInt.GetPair("PlayerLevel").Set(level);
		}

		/// <summary>
		/// These are static and shared by every instance. Each starts as an empty lambda, so the
		/// setters can invoke it when nothing is subscribed.
		/// </summary>
		public static Action<string> onNick = _ => { };
		public static Action<int> onCash = _ => { };		public static Action<int> onGold = _ => { };		public static Action<int> onScore = _ => { };
		public static Action<int> onEnergy = _ => { };		public static Action<int> onExp = _ => { };
		public static Action<int> onLevel = _ => { };		public static Action<byte> onLastBody = _ => { };
		public string Nick { get { return nick; } set { if(string.IsNullOrEmpty(value)) return; if(nick == value) return; nick = value; Save(); onNick(value); OnStringString.GetPair("PlayerNick").Set(nick); } }
        /// <summary>
        /// An equal value returns early, so setting Cash to its current value neither writes to
        /// StPlayerPrefs nor notifies anyone. Otherwise the order is store, save, action, then
        /// pair.
        /// </summary>
        public int Cash { get { return cash; } set { if(cash == value) return; cash = value; Save(); onCash(value); OnStringInt.GetPair("PlayerCash").Set(cash); } }
        public int Gold { get { return gold; } set { if(gold == value) return; gold = value; Save(); onGold(value); OnStringInt.GetPair("PlayerGold").Set(gold); } }
        public int Score { get { return score; } set { if(score == value) return; score = value; Save(); onScore(value); OnStringInt.GetPair("PlayerScore").Set(score); } }
        public int Energy { get { return energy; } set { if(energy == value) return; energy = value; Save(); onEnergy(value); OnStringInt.GetPair("PlayerEnergy").Set(energy); } }
        public int Exp { get { return exp; } set { if(exp == value) return; exp = value; Save(); onExp(value); OnStringInt.GetPair("PlayerExp").Set(exp); } }
        public int Level { get { return level; } set { if(level == value) return; level = value; Save(); onLevel(value); OnStringInt.GetPair("PlayerLevel").Set(level); } }
        public byte LastBody { get { return lastBody; } set { if(lastBody == value) return; lastBody = value; Save(); onLastBody(value); } }
    }

}
