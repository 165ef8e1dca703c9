/*
 * Binds this component to a Sprite that all OnStringSprite instances share by key through a static
 * dictionary. Registering swaps in the dictionary's instance, subscribes to its change event and
 * pushes the current sprite to eventSprite, and unregistering removes the subscription. SetValue
 * writes with no threshold, and SetCache stages a sprite that Refresh sends later.
 */
using UnityEngine;
using soltaLix;
using soltaLix.xKeyValue;
using soltaLix.xEventClass;

namespace soltaLix
{
    public class OnStringSprite : BaseRegister
    {
        /// <summary>
        /// kv指针
        /// </summary>
        public StringSprite keyValue;
        private bool isInit; //进行过初始化

        public EventSprite eventSprite;

        public static xDictionary.StringSprite dictionary = new xDictionary.StringSprite();

        protected override bool Register(bool value)
        {
            if (value)
            {
                // Init runs before subscribing so the handler attaches to the shared instance.
                Init();
                keyValue.onChange += OnCall;
                OnCall(keyValue.Get());
            }
            else
            {
                keyValue.onChange -= OnCall;
            }

            return value;
        }

        private void Init()
        {
            if (isInit) return;
            isInit = true;

            dictionary.Init();
            if (dictionary.dictionary.ContainsKey(keyValue.key_))
            {
                // The key is already registered, so this component shares that object instead of
                // its own.
                keyValue = dictionary.dictionary[keyValue.key_];
            }
            else
            {
                dictionary.dictionary.Add(keyValue.key_, keyValue);
            }
        }

        private void OnCall(Sprite value)
        {
            eventSprite.Invoke(value);
        }

        private void OnValidate()
        {
            if (!IsRegister)
                return;

            keyValue.onChange.Invoke(keyValue.value_);
        }

        public void SetValue(Sprite value)
        {
            // There is no threshold here, so every call is passed straight to Set.
            keyValue.Set(value);
        }



        /// <summary>
        /// 自由更改cache数据，但不发送
        /// </summary>
        public void SetCache(Sprite value)
        {
            keyValue.cache_ = value;
        }

        /// <summary>
        /// 根据Cache的数据发送
        /// </summary>
        public void Refresh()
        {
            SetValue(keyValue.cache_);
        }

        /// <summary>
        /// 从字典中搜索，找到就返回，没有则新建。
        /// </summary>
        public static StringSprite GetPair(string key)
        {
            if (dictionary.dictionary.ContainsKey(key))
                return dictionary.dictionary[key];

            // A new entry starts with only its key set, and later lookups with that key return
            // this same object.
            StringSprite kv = new StringSprite();
            kv.key_ = key;
            dictionary.dictionary.Add(key, kv);
            return kv;
        }
    }
}
