// [ Rule ] ================================
//           = Not for any implementation :
//             This file must contains only class def and method def
//           = Only KeyValue.cs can access this class
// =========================================
namespace soltaLix.xKeyValue
{
	using UnityEngine;

	/// <summary>
	/// A key with its current value and a staged one. Set stores and tells onChange, repeats
	/// included; cache_ is written freely and reaches value_ only through Consume or a Set.
	/// </summary>
	[System.Serializable]
	public class KeyValue<K, V>
	{
		public K key_;
		public V value_;
		public V cache_;
		/// <summary>
		/// Not serialized, so a copied pair does not keep the listeners of the original.
		/// </summary>
		[System.NonSerialized]
		public System.Action<V> onChange;

		public KeyValue()
		{
		}

		public V Get()
		{
			return value_;
		}

		public void Set(V value)
		{
			value_ = value;
			if (onChange != null)
				onChange(value_);
		}

		/// <summary>
		/// Moves the staged value into value_ and clears the stage, so a source that stops writing
		/// reads as default on the next step.
		/// </summary>
		public void Consume()
		{
			Set(cache_);
			cache_ = default(V);
		}
	}
}
