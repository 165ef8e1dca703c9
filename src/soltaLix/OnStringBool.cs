/*
 * Binds a named bool held in a static key-to-pair dictionary to UnityEvents. Init makes components
 * that share a key use one pair object: it adopts an existing pair or adds this one. GetPair does
 * the same for lookups from code. Register subscribes to the pair's onChange and replays the
 * current value. SetValue, SetCache and Refresh write through the pair.
 */
using UnityEngine;
using soltaLix.xDictionary;
using soltaLix.xKeyValue;
using soltaLix.xEventClass;

namespace soltaLix
{
    public class OnStringBool : BaseRegister
    {
        /// <summary>
        /// Shared by all instances and by GetPair, so a key maps to one pair across components.
        /// </summary>
        public static xDictionary.StringBool dictionary = new xDictionary.StringBool();
        private bool isInit;

        public xKeyValue.StringBool keyValue;

        public EventBool eventBool;
        public EventUnity eventTrue, eventFalse;

        protected override bool Register(bool value)
        {
            if (value)
            {
                // Init must run before subscribing so the handler attaches to the shared pair, not
                // the inspector one.
                Init();
                keyValue.onChange += OnCall;
                OnCall(keyValue.Get());
            }
            else
                keyValue.onChange -= OnCall;
            return value;
        }

        private void Init()
        {
            if (isInit)
                return;
            isInit = true;
            dictionary.Init();
            // If the key already exists, this component's own serialized pair is replaced by the
            // shared one.
            if (dictionary.dictionary.ContainsKey(keyValue.key_))
                keyValue = dictionary.dictionary[keyValue.key_];
            else
                dictionary.dictionary.Add(keyValue.key_, keyValue);
        }

        private void OnCall(bool value)
        {
            eventBool.Invoke(value);
            if(value)
                eventTrue.Invoke();
            else
                eventFalse.Invoke();
        }

        private void OnValidate()
        {
            if (!IsRegister)
                return;
            // Replays value_ to listeners when the component is edited in the inspector while
            // registered.
            keyValue.onChange(keyValue.value_);
        }

        public void SetValue(bool value)
        {
            keyValue.Set(value);
        }

        public void SetCache(bool value)
        {
            keyValue.cache_ = value;
        }

        public void Refresh()
        {
            // Commits the staged cache_ value through Set.
            SetValue(keyValue.cache_);
        }

        public static xKeyValue.StringBool GetPair(string key)
        {
            if (dictionary.dictionary.ContainsKey(key))
            {
                return dictionary.dictionary[key];
            }
            else
            {
                var pair = new xKeyValue.StringBool();
                pair.key_ = key;
                dictionary.dictionary.Add(key, pair);
                return pair;
            }
        }
    }
}
