/*
 * Binds this component to an int value that all OnStringInt instances share by key through a
 * static dictionary. On registering, it swaps in the dictionary's instance for the key, subscribes
 * to its change event and immediately pushes the current value to eventInt, and on unregistering
 * it unsubscribes. SetValue filters small changes by threshold, and SetCache stages a value that
 * Refresh later sends through the same filter.
 */
using UnityEngine;
using soltaLix;
using soltaLix.xKeyValue;
using soltaLix.xEventClass;

namespace soltaLix
{
    public class OnStringInt : BaseRegister
    {
        /// <summary>
        /// kv指针
        /// </summary>
        public StringInt keyValue;
        private bool isInit; //进行过初始化

        public EventInt eventInt;
        /// <summary>
        /// 变化小于此值时不发送。类似deadzone逻辑
        /// </summary>
        public int threshold;

        public static xDictionary.StringInt dictionary = new xDictionary.StringInt();

        protected override bool Register(bool value)
        {
            if (value)
            {
                // Init comes first so the subscription lands on the shared instance for this key.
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
                // The key already exists, so this component takes over the registered object
                // instead of its own.
                keyValue = dictionary.dictionary[keyValue.key_];
            }
            else
            {
                dictionary.dictionary.Add(keyValue.key_, keyValue);
            }
        }

        private void OnCall(int value)
        {
            eventInt.Invoke(value);
        }

        private void OnValidate()
        {
            if (!IsRegister)
                return;

            // Unity calls OnValidate after inspector edits, and while registered this
            // re-broadcasts value_ so listeners show the edited value.
            keyValue.onChange.Invoke(keyValue.value_);
        }

        public void SetValue(int value)
        {
            if (value == 0) { keyValue.Set(value); return; } //强制发送0
            // A threshold of 0 lets every value through, because no difference is below 0.
            if (Mathf.Abs(keyValue.value_ - value) < threshold)
                return;

            keyValue.Set(value);
        }

        /// <summary>
        /// 自由更改cache数据，但不发送
        /// </summary>
        public void SetCache(int value)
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
        public static StringInt GetPair(string key)
        {
            if (dictionary.dictionary.ContainsKey(key))
                return dictionary.dictionary[key];

            StringInt kv = new StringInt();
            kv.key_ = key;
            dictionary.dictionary.Add(key, kv);
            return kv;
        }
    }
}
