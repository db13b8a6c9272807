// Stand-in for the EZ_Pooling plug-in, written from the game's calls: a despawned instance is kept
// inactive and handed out again for its prefab, from the next frame on and the oldest instance
// first, before a new one is instantiated. So a prefab spawned and despawned over and over in one
// frame fills the pool with distinct instances, and later spawns reuse those first.
using System.Collections.Generic;
using UnityEngine;

namespace EZ_Pooling
{
    public static class EZ_PoolManager
    {
        static readonly Dictionary<Transform, List<Transform>> _instances = new Dictionary<Transform, List<Transform>>();
        static readonly Dictionary<Transform, Transform> _prefabOf = new Dictionary<Transform, Transform>();
        static readonly Dictionary<Transform, float> _despawnedAt = new Dictionary<Transform, float>();

        public static Transform Spawn(Transform prefab, Vector3 position, Quaternion rotation)
        {
            List<Transform> instances;
            if (!_instances.TryGetValue(prefab, out instances))
            {
                instances = _instances[prefab] = new List<Transform>();
            }
            instances.RemoveAll(t => t == null);
            Transform instance = instances.Find(t => _despawnedAt.ContainsKey(t) && _despawnedAt[t] < Time.time);
            if (instance != null)
            {
                _despawnedAt.Remove(instance);
            }
            else
            {
                instance = Object.Instantiate(prefab);
                instances.Add(instance);
                _prefabOf[instance] = prefab;
            }
            instance.localPosition = position;
            instance.gameObject.SetActive(true);
            return instance;
        }

        /// <summary>Deactivates the instance and keeps it; a second despawn of it does nothing.</summary>
        public static void Despawn(Transform instance)
        {
            if (_despawnedAt.ContainsKey(instance))
            {
                return;
            }
            instance.gameObject.SetActive(false);
            _despawnedAt[instance] = Time.time;
        }
    }
}
