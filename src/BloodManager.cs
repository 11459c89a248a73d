/*
 * Creates one health bar per character as a child of this manager and keeps the character-to-bar
 * pairs in a dictionary so Destroy can find and remove the right bar.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MyGame
{
    public class BloodManager : MonoSingleton<BloodManager>
    {

        [SerializeField]
        GameObject Bloodobj;
        public Dictionary<PandM, GameObject> pairs = new Dictionary<PandM, GameObject>();
        public void Create(PandM obj)
        {
            GameObject target = Instantiate(Bloodobj, transform);
            target.GetComponent<Blood>().player = obj;
            target.SetActive(true);
            // Dictionary.Add throws if the same character is passed to Create twice.
            pairs.Add(obj, target);
        }
        public void Destroy(PandM obj)
        {
            // The indexer throws KeyNotFoundException for a character that was never created.
            Destroy(pairs[obj]);
            pairs.Remove(obj);
        }

    }
}
