// Stand-in for the Lean Pool plug-in (not its code): despawned clones are kept by their prefab
// and reused; clones die with their scene.
using System.Collections.Generic;
using UnityEngine;

namespace Lean {

    public static class LeanPool {

        private static readonly Dictionary<GameObject, Stack<GameObject>> _despawned = new Dictionary<GameObject, Stack<GameObject>>();
        private static readonly Dictionary<GameObject, GameObject> _prefabOf = new Dictionary<GameObject, GameObject>();

        /// <summary>
        /// Reuses a despawned clone of the prefab (placed, then activated, so OnEnable runs) or
        /// makes a new one; either way it comes back active.
        /// </summary>
        public static GameObject Spawn(GameObject prefab, Vector3 position, Quaternion rotation) {
            if (_despawned.TryGetValue(prefab, out var pool) && pool.Count > 0) {
                var clone = pool.Pop();
                clone.transform.parent = null;
                clone.transform.position = position;
                clone.transform.rotation = rotation;
                clone.SetActive(true);
                return clone;
            }
            var made = Object.Instantiate(prefab, position, rotation);
            _prefabOf[made] = prefab;
            return made;
        }

        /// <summary>
        /// Deactivates the clone, after delay seconds of scaled time, and keeps it for reuse.
        /// </summary>
        public static void Despawn(GameObject clone, float delay = 0f) {
            if (delay > 0) {
                Host.After(delay, () => Despawn(clone));
                return;
            }
            if (!clone.activeSelf || clone.destroyed) {
                return;
            }
            clone.SetActive(false);
            if (_prefabOf.TryGetValue(clone, out var prefab)) {
                if (!_despawned.TryGetValue(prefab, out var pool)) {
                    _despawned[prefab] = pool = new Stack<GameObject>();
                }
                pool.Push(clone);
            }
        }
    }
}
