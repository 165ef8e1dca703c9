/*
 * Binds this component to a string that all OnStringString instances share by key through a static
 * dictionary. Registering swaps in the dictionary's instance for the key, subscribes to its change
 * event and pushes the current string to eventString, and unregistering unsubscribes. SetValue
 * writes with no threshold, while SetCache only stages a value for Refresh to send.
 */
using UnityEngine;
using soltaLix;
using soltaLix.xKeyValue;
using soltaLix.xEventClass;

namespace soltaLix
{
    public class OnStringString : BaseRegister
    {
        /// <summary>
        /// kv指针
        /// </summary>
        public StringString keyValue;
        private bool isInit; //进行过初始化

        public EventString eventString;

        public static xDictionary.StringString dictionary = new xDictionary.StringString();

        protected override bool Register(bool value)
        {
            if (value)
            {
                // Init comes before subscribing so the handler ends up on the shared instance for
                // the key.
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
                // The key is already registered, so this component adopts that object and its
                // events.
                keyValue = dictionary.dictionary[keyValue.key_];
            }
            else
            {
                dictionary.dictionary.Add(keyValue.key_, keyValue);
            }
        }

        private void OnCall(string value)
        {
            eventString.Invoke(value);
        }

        private void OnValidate()
        {
            if (!IsRegister)
                return;

            keyValue.onChange.Invoke(keyValue.value_);
        }

        public void SetValue(string value)
        {
            keyValue.Set(value);
        }

        /// <summary>
        /// 自由更改cache数据，但不发送
        /// </summary>
        public void SetCache(string value)
        {
            // This only stages the value, and nothing is sent until Refresh passes cache_ to
            // SetValue.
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
        public static StringString GetPair(string key)
        {
            // Returns the shared pair for key if one exists; otherwise it adds a new pair holding
            // only the key, so later lookups with that key return the same object.
            if (dictionary.dictionary.ContainsKey(key))
                return dictionary.dictionary[key];

            StringString kv = new StringString();
            kv.key_ = key;
            dictionary.dictionary.Add(key, kv);
            return kv;
        }
    }
}
