// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System;
using System.Linq;
using RenmeNia.API.icw2meta;
using RenmeNia.API.impl;
using RenmeNia.API.srv;

namespace RenmeNia.API.icw2elem
{
	public static class ELM2ClassHelper
	{
		/// <summary>The meta class of an element class in the model (meta data, owned by no model element); one is added when the model has none yet.</summary>
		public static ELElement GetELM2Class(SrvContext model, Type type)
		{
			if (type == null)
				return null;
			return model.Elements.Values.OfType<MM2Class>().FirstOrDefault(c => c.ClassType == type)
				?? model.Add(new MM2Class { ClassType = type, Name = type.Name });
		}

		public static ELElement GetELM2Class(SrvContext model, K_VOCL vocl) => GetELM2Class(model, M2TypeHelper.GetTypeOf(vocl));
	}
}
