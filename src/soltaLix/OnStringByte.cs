/*
 * Binds this component to a byte value that all OnStringByte instances share by key through a
 * static dictionary. Registering first swaps in the dictionary's instance for the key, then
 * subscribes to its change event and pushes the current value to eventByte. Unregistering
 * unsubscribes. Writes go through SetValue, which skips small changes, or are staged with SetCache
 * and sent later by Refresh.
 */
using UnityEngine;
using soltaLix;
using soltaLix.xKeyValue;
using soltaLix.xEventClass;

namespace soltaLix
{
    public class OnStringByte : BaseRegister
    {
        /// <summary>
        /// kv指针
        /// </summary>
        public StringByte keyValue;
        private bool isInit; //进行过初始化

        public EventByte eventByte;
        /// <summary>
        /// 变化小于此值时不发送。类似deadzone逻辑
        /// </summary>
        public byte threshold;

        public static xDictionary.StringByte dictionary = new xDictionary.StringByte();

        protected override bool Register(bool value)
        {
            if (value)
            {
                // Init runs before subscribing so the handler attaches to the shared instance, not
                // the serialized one it may replace.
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
                // Another component has already registered this key, and adopting its object makes
                // both see the same value and events.
                keyValue = dictionary.dictionary[keyValue.key_];
            }
            else
            {
                dictionary.dictionary.Add(keyValue.key_, keyValue);
            }
        }

        private void OnCall(byte value)
        {
            eventByte.Invoke(value);
        }

        private void OnValidate()
        {
            if (!IsRegister)
                return;

            keyValue.onChange.Invoke(keyValue.value_);
        }

        public void SetValue(byte value)
        {
            if (value == 0) { keyValue.Set(value); return; } //强制发送0
            // The byte subtraction widens to int, so it does not wrap. With threshold 5 and a
            // current value of 100, 103 is dropped and 105 is sent.
            if (Mathf.Abs(keyValue.value_ - value) < threshold)
                return;

            keyValue.Set(value);
        }

        /// <summary>
        /// 自由更改cache数据，但不发送
        /// </summary>
        public void SetCache(byte value)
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
        public static StringByte GetPair(string key)
        {
            if (dictionary.dictionary.ContainsKey(key))
                return dictionary.dictionary[key];

            StringByte kv = new StringByte(key, 0);
            dictionary.dictionary.Add(key, kv);
            return kv;
        }
    }
}
