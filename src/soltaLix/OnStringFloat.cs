/*
 * Binds this component to a float value that all OnStringFloat instances share by key through a
 * static dictionary. Registering swaps in the dictionary's instance for the key, subscribes to its
 * change event and pushes the current value to eventFloat, and unregistering unsubscribes. Values
 * are written directly through SetValue, which drops changes smaller than threshold, or staged
 * with SetCache and sent by Refresh.
 */
using UnityEngine;
using soltaLix;
using soltaLix.xKeyValue;
using soltaLix.xEventClass;

namespace soltaLix
{
    public class OnStringFloat : BaseRegister
    {
        /// <summary>
        /// kv指针
        /// </summary>
        public StringFloat keyValue;
        private bool isInit; //进行过初始化

        public EventFloat eventFloat;
        /// <summary>
        /// 变化小于此值时不发送。类似deadzone逻辑
        /// </summary>
        public float threshold;

        public static xDictionary.StringFloat dictionary = new xDictionary.StringFloat();

        protected override bool Register(bool value)
        {
            if (value)
            {
                // Init comes before subscribing so the handler ends up on the shared instance, not
                // the serialized one it replaces.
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
                // The key is already registered, so this component adopts that object and shares
                // its value and events.
                keyValue = dictionary.dictionary[keyValue.key_];
            }
            else
            {
                dictionary.dictionary.Add(keyValue.key_, keyValue);
            }
        }

        private void OnCall(float value)
        {
            eventFloat.Invoke(value);
        }

        private void OnValidate()
        {
            if (!IsRegister)
                return;

            keyValue.onChange.Invoke(keyValue.value_);
        }

        public void SetValue(float value)
        {
            // Zero skips the threshold check, so a reset to 0 is always sent even when it is close
            // to the current value.
            if (value == 0) { keyValue.Set(value); return; } //强制发送0
            // With threshold 0.5 and a current value of 2.0, 2.3 is dropped and 2.6 is sent.
            if (Mathf.Abs(keyValue.value_ - value) < threshold)
                return;

            keyValue.Set(value);
        }


        /// <summary>
        /// 自由更改cache数据，但不发送
        /// </summary>
        public void SetCache(float value)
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
        public static StringFloat GetPair(string key)
        {
            if (dictionary.dictionary.ContainsKey(key))
                return dictionary.dictionary[key];

            StringFloat kv = new StringFloat();
            kv.key_ = key;
            dictionary.dictionary.Add(key, kv);
            return kv;
        }
    }
}
