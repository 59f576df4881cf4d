using UnityEngine;

namespace CelebrityFramework.Extensions
{
    public static class MethodExtensionForMonoBehaviourTransform {
        /// <summary>
        /// Gets or add a component. Usage example:
        /// BoxCollider boxCollider = transform.GetOrAddComponent<BoxCollider>();
        /// </summary>
        /// <typeparam name="T">Component to retrieve or add</typeparam>
        /// <param name="child">Where to retrieve or add this component</param>
        /// <returns>Desired component already added</returns>
        public static T GetOrAddComponent<T>(this Component child) where T : Component
        {
            T result = child.GetComponent<T>();
            // Unity's overloaded == also treats a destroyed component as null, so a new one is
            // added in that case too.
            if (result == null)
            {
                result = child.gameObject.AddComponent<T>();
            }
            return result;
        }
    }
}
