// Stand-in for VoxelBusters Native Plugins' cloud key-value store (CloudServices and its change reasons):
// a store kept in memory. Initialise and Synchronise succeed at once; a test plays another device's
// change with ChangeValueExternally.
using System.Collections.Generic;

namespace VoxelBusters.NativePlugins
{
    public enum eCloudDataStoreValueChangeReason
    {
        SERVER_CHANGE,
        INITIAL_SYNC_CHANGE,
        QUOTA_VIOLATION_CHANGE,
        ACCOUNT_CHANGE
    }

    public class CloudServices
    {
        public delegate void InitialiseCompletion(bool _success);
        public delegate void SynchroniseCompletion(bool _success);
        public delegate void KeyValueStoreChangedExternallyResponse(eCloudDataStoreValueChangeReason _reason, string[] _changedKeys);

        public static event InitialiseCompletion KeyValueStoreDidInitialiseEvent;
        public static event SynchroniseCompletion KeyValueStoreDidSynchroniseEvent;
        public static event KeyValueStoreChangedExternallyResponse KeyValueStoreDidChangeExternallyEvent;

        private Dictionary<string, string> m_Values = new Dictionary<string, string>();

        public void Initialise()
        {
            if (KeyValueStoreDidInitialiseEvent != null)
            {
                KeyValueStoreDidInitialiseEvent(true);
            }
        }

        public void Synchronise()
        {
            if (KeyValueStoreDidSynchroniseEvent != null)
            {
                KeyValueStoreDidSynchroniseEvent(true);
            }
        }

        public string GetString(string _key)
        {
            string value;
            m_Values.TryGetValue(_key, out value);
            return value;
        }

        public void SetString(string _key, string _value)
        {
            m_Values[_key] = _value;
        }

        public void RemoveKey(string _key)
        {
            m_Values.Remove(_key);
        }

        public void RemoveAllKeys()
        {
            m_Values.Clear();
        }

        // Test hook: the value changes as if another device saved it, and the change is announced.
        public void ChangeValueExternally(string _key, string _value)
        {
            m_Values[_key] = _value;
            if (KeyValueStoreDidChangeExternallyEvent != null)
            {
                KeyValueStoreDidChangeExternallyEvent(eCloudDataStoreValueChangeReason.SERVER_CHANGE, new string[] { _key });
            }
        }
    }
}
