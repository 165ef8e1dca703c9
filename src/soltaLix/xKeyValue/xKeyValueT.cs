/*
 * Byte- and int-keyed Transform pairs; ByteTransform can only be built with both key and value,
 * set without raising onChange.
 */
namespace soltaLix.xKeyValue
{
	using System;
	using UnityEngine;

    [Serializable]
    public class ByteTransform : KeyValue <
        byte,
        Transform
    >
    {
        public ByteTransform(byte key, Transform value)
        {
            this.key_ = key;
            this.value_ = value;
        }
    }

	[Serializable]
	public class IntTransform : KeyValue <
		int,
		Transform
	> {}
}
