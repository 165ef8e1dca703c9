/*
 * Keeps five player settings (two float volumes and three byte choices) and stores them as
 * serialized bytes in player prefs under one key. Each property setter ignores an unchanged value.
 * Otherwise it stores the value, fires that setting's static callback, then saves at once. Load
 * writes the fields directly, so no callback or save fires. Instead it broadcasts all five values
 * through string-keyed float and int channels. The serialization constructor and GetObjectData use
 * the same five key names.
 */
namespace soltaLix.Save
{
	using System.Runtime.Serialization;
	
	[System.Serializable]
	public class SvSettings : ISerializable
	{
		public float music;
		public float effect;
		public byte control;
		public byte layout;
		public byte camera;

		/// <summary>
		/// These no-op defaults let the setters invoke the callbacks without null checks; assigning
		/// null to one would make its setter throw.
		/// </summary>
		public static System.Action<float> onMusic = (float a) => { return; };
		public static System.Action<float> onEffect = (float a) => { return; };
		public static System.Action<byte> onControl = (byte a) => { return; };
		public static System.Action<byte> onLayout = (byte a) => { return; };
		public static System.Action<byte> onCamera = (byte a) => { return; };

		public float Music
		{
			get
			{
				return this.music;
			}
			set
			{
				// An exact float comparison, so assigning the same value again neither re-fires
				// the callback nor rewrites prefs.
				if(this.music == value)
				{
					return;
				}
				
				this.music = value;
				onMusic(value);
				
				this.Save();
			}
		}
		public float Effect
		{
			get
			{
				return this.effect;
			}
			set
			{
				if(this.effect == value)
				{
					return;
				}
				
				this.effect = value;
				onEffect(value);
				
				this.Save();
			}
		}
		public byte Control
		{
			get
			{
				return this.control;
			}
			set
			{
				if(this.control == value)
				{
					return;
				}
				
				this.control = value;
				onControl(value);
				
				this.Save();
			}
		}
		public byte Layout
		{
			get
			{
				return this.layout;
			}
			set
			{
				if(this.layout == value)
				{
					return;
				}
				
				this.layout = value;
				onLayout(value);
				
				this.Save();
			}
		}
		public byte Camera
		{
			get
			{
				return this.camera;
			}
			set
			{
				if(this.camera == value)
				{
					return;
				}
				
				this.camera = value;
				onCamera(value);
				
				this.Save();
			}
		}

		/// <summary>
		/// Key names must match those written in GetObjectData.
		/// </summary>
		public SvSettings(SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
		{
			soltaLix.Serialization.Generic.TryGetValue.TryGetFloat(info, "music", ref this.music);
			soltaLix.Serialization.Generic.TryGetValue.TryGetFloat(info, "effect", ref this.effect);
			soltaLix.Serialization.Generic.TryGetValue.TryGetByte(info, "control", ref this.control);
			soltaLix.Serialization.Generic.TryGetValue.TryGetByte(info, "layout", ref this.layout);
			soltaLix.Serialization.Generic.TryGetValue.TryGetByte(info, "camera", ref this.camera);
		}
		
		public void Init()
		{
		}
		
		public void Save()
		{
			UnityEngine.Debug.Log("Save: SvSettings");

			byte[] bytes = soltaLix.Serialization.Generic.StSerializer.Serialize(this);
			StPlayerPrefs.Set("SvSettings", bytes);
		}
		
		public void Load()
		{
			UnityEngine.Debug.Log("Load: SvSettings");

			byte[] bytes = StPlayerPrefs.Get("SvSettings");
			
			// On a first run, or with empty stored data, the current field values are kept and
			// Broadcast is skipped.
			if(bytes == null)
			{
				return;
			}
			
			if(bytes.Length == 0)
			{
				return;
			}
			
			// Copies fields out of a fresh instance, so existing references to this object stay
			// valid. Assigning the fields directly bypasses the setters, their callbacks and Save.
			SvSettings data = (SvSettings)soltaLix.Serialization.Generic.StSerializer.Deserialize(bytes);
			
			this.music = data.music;
			this.effect = data.effect;
			this.control = data.control;
			this.layout = data.layout;
			this.camera = data.camera;
			
			this.Broadcast();
		}
		
		public void Broadcast()
		{
			OnStringFloat.GetPair("SettingsMusic").Set(this.music);
			OnStringFloat.GetPair("SettingsEffect").Set(this.effect);
			
			OnStringInt.GetPair("SettingsControl").Set(this.control);
			OnStringInt.GetPair("SettingsLayout").Set(this.layout);
			OnStringInt.GetPair("SettingsCamera").Set(this.camera);
		}

		/// <summary>
		/// Renaming a key here without changing the constructor breaks reading that setting back.
		/// </summary>
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("music", this.music);
			info.AddValue("effect", this.effect);
			info.AddValue("control", this.control);
			info.AddValue("layout", this.layout);
			info.AddValue("camera", this.camera);
		}


	}
}
