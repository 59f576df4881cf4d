/*
 * Lets protobuf-net serialize references to UnityEngine.Object types by writing only an integer
 * id. UnityObjectSurrogate converts a reference to an id and back through
 * UnityObjectReferenceHack.ActiveOperator. UnityObjectModelWorker registers a surrogate of the
 * matching closed type for every Unity object type, skipping types in ignored assemblies.
 */
using FullInspector.Internal;
using System;
using ProtoBuf;
using UnityEngine;
using ProtoBuf.Meta;
using FullInspector;

namespace FullInspector.Serializers.ProtoBufNet
{
    [ProtoContract]
    public class UnityObjectSurrogate<TObject> where TObject : UnityEngine.Object
    {
        [ProtoMember(1)]
        public int StorageId;

        /// <summary>
        /// The operator active at call time resolves the id, and the result is cast to TObject,
        /// which throws if the object is of another type.
        /// </summary>
        public static explicit operator TObject(UnityObjectSurrogate<TObject> surrogate)
        {
            return (TObject)UnityObjectReferenceHack.ActiveOperator.RetrieveObjectReference(
                surrogate.StorageId);
        }
        public static explicit operator UnityObjectSurrogate<TObject>(TObject reference)
        {
            return new UnityObjectSurrogate<TObject>
            {
                StorageId = UnityObjectReferenceHack.ActiveOperator.StoreObjectReference(reference)
            };
        }
    }

    public class UnityObjectModelWorker : ProtoModelWorker
    {
        public override void Work(RuntimeTypeModel model)
        {
            foreach (var type in fiRuntimeReflectionUtility.GetUnityObjectTypes())
            {
                // Types from ignored assemblies are skipped.
                if (TypeModelCreator.IsInIgnoredAssembly(type)) continue;

                // Example: for Texture2D this builds UnityObjectSurrogate<Texture2D>.
                var surrogateType = typeof(UnityObjectSurrogate<>).MakeGenericType(new[] { type });
                SetSurrogate(model, type, surrogateType);
            }
        }
    }
}
