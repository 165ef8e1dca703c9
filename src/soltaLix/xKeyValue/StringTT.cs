/*
 * Concrete, serializable KeyValue pairs with a string key for common value types, usable as fields
 * without naming the generic.
 */
namespace soltaLix.xKeyValue
{
	using System;
	using UnityEngine;

	[Serializable]
	public class StringBool : KeyValue <
		string,
		bool
	> {}

    [Serializable]
    public class StringByte : KeyValue <
        string,
        byte
    > 
    {
        /// <summary>
        /// Declaring this constructor removes the parameterless one, so StringByte needs both a key
        /// and a value; the fields are set directly, raising no onChange.
        /// </summary>
        public StringByte(string key, byte value)
        {
            this.key_ = key;
            this.value_ = value;
        }
    }

    [Serializable]
    public class StringColor : KeyValue <
        string,
        Color
    >
    {
        /// <summary>
        /// Same rule as StringByte: both arguments are required and no onChange is raised.
        /// </summary>
        public StringColor(string key, Color value)
        {
            this.key_ = key;
            this.value_ = value;
        }
    }

	[Serializable]
	public class StringFloat : KeyValue <
		string,
		float
	> {}

	[Serializable]
	public class StringInt : KeyValue <
		string,
		int
	> {}

	[Serializable]
	public class StringSprite : KeyValue <
		string,
		Sprite
	> {}

	[Serializable]
	public class StringString : KeyValue <
		string,
		string
	> {}

	[Serializable]
	public class StringTexture : KeyValue <
		string,
		Texture
	> {}

	[Serializable]
	public class StringTransform : KeyValue <
		string,
		Transform
	> {}
}
