// Stand-in for FullInspector: the base of the protobuf-net model workers, registering surrogates on the model.
using System;
using ProtoBuf.Meta;

namespace FullInspector.Serializers.ProtoBufNet
{
	public abstract class ProtoModelWorker : IProtoModelWorker
	{
		public abstract void Work(RuntimeTypeModel model);

		protected void SetSurrogate<TDeclared, TSurrogate>(RuntimeTypeModel model)
		{
			SetSurrogate(model, typeof(TDeclared), typeof(TSurrogate));
		}

		/// <summary>
		/// The declared type is added without protobuf-net's contract inference (it needs no
		/// [ProtoContract]; the surrogate's conversion operators carry its values). Every surrogate
		/// member is written even when zero: protobuf-net reads into the surrogate of the field's
		/// current value, so an omitted zero (e.g. storage id 0) would keep that value's id instead.
		/// </summary>
		protected void SetSurrogate(RuntimeTypeModel model, Type declared, Type surrogate)
		{
			MetaType metaType = model.IsDefined(declared) ? model[declared] : model.Add(declared, false);
			metaType.SetSurrogate(surrogate);

			foreach (ValueMember member in model[surrogate].GetFields())
			{
				member.IsRequired = true;
			}
		}
	}
}
