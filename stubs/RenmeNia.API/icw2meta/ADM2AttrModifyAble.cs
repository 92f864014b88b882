// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System;
using System.Collections.Generic;
using System.Linq;
using RenmeNia.API.icw2class;
using RenmeNia.API.icw2elem;

namespace RenmeNia.API.icw2meta
{
	public class ADM2AttrModifyAble : CLTemplateParameterAbleElement
	{
		/// <summary>The creation templates of the model (for the type, where one is given).</summary>
		public List<ARG_TabCreateTemplate> GetTabCreateTemplate(Type currentType, bool withInherited, K_VATTR vattr) =>
			Context.Elements.Values.OfType<MMCreateTemplate>()
				.Where(t => currentType == null || t.ElementClass == null || (withInherited ? t.ElementClass.IsAssignableFrom(currentType) : t.ElementClass == currentType))
				.Select(t => new ARG_TabCreateTemplate { OhTmpl = t }).ToList();

		/// <summary>The elements made from the template (those of its stereotype) below this element.</summary>
		public ARG_TabObjectList GetTabCreateTemplateObjectList(MMCreateTemplate template, Type vocl, K_VATTR vattr, object filter, bool recursive) =>
			new ARG_TabObjectList((recursive ? OwnedTransitive() : Owned).Where(e => template == null || e.Stereotype == template.Stereotype).ToList());

		/// <summary>The attributes the elements of a class carry as cells: the name, and a requirement's id, text and hierarchy index.</summary>
		internal static List<K_VATTR> Attributes(Type type)
		{
			var result = new List<K_VATTR> { K_VATTR.ELNamedElement_Name };
			if (typeof(icw2model.MERequirement).IsAssignableFrom(type))
				result.AddRange(new[] { K_VATTR.MERequirement_ReqId, K_VATTR.MERequirement_ReqText, K_VATTR.MERequirement_ReqIndexHierarchy });
			return result;
		}

		/// <summary>An attribute's name in the model: what follows its class ("ReqId" of MERequirement_ReqId).</summary>
		internal static string AttributeName(K_VATTR vattr) => vattr.ToString().Substring(vattr.ToString().LastIndexOf('_') + 1);

		/// <summary>The element as a table row: its attributes, texts, labels and stereotype properties as cells (a property cell is told apart by its name).</summary>
		public ARG_TabElement GetTabElement(bool readOnly, object columns, bool wantsFreeText, object filter)
		{
			var tab = new ARG_TabElement
			{
				OhElem = this, StrName = Name, StrUUID = UUID, StrDisplayBitmap = DisplayBitmap,
				StrDisplayType = Stereotype?.Name ?? GetType().Name,
				StrNameNamespace = OwnerElement?.DisplayName, StrQualifiedNamespace = string.Join("::", GetOwnerTransitive<ELElement>().Select(o => o.DisplayName).Reverse()),
				StrInfoCreate = Created.ToString("s") + " " + CreatedBy, StrInfoModify = Modified.ToString("s") + " " + ModifiedBy,
			};
			foreach (var vattr in Attributes(GetType()))
			{
				var value = GetValue(vattr);
				tab.SeqCell.Add(new ARG_TabCell
				{
					OhCell = Context == null ? null : (MM2Attribute)ELM2AttributeHelper.GetByVAttr(Context, vattr), KVAttr = vattr,
					KType = vattr == K_VATTR.MERequirement_ReqText ? K_TYPE.KT_LONGTEXT : K_TYPE.KT_STRING, StrName = AttributeName(vattr), StrValue = value,
					IsNull = value == null, IsReadOnly = readOnly || vattr == K_VATTR.MERequirement_ReqIndexHierarchy,
				});
			}
			var definitions = Stereotype?.GetOwnedElement<MM2TypedElement>() ?? new List<MM2TypedElement>();
			foreach (var def in definitions.Concat(DefValues.Keys.OfType<MM2TypedElement>()).Distinct())
			{
				var value = GetValue(def);
				tab.SeqCell.Add(new ARG_TabCell
				{
					OhCell = def, KVAttr = K_VATTR.NONE, KType = def is MMText ? K_TYPE.KT_LONGTEXT : K_TYPE.KT_STRING,
					StrName = def.Name, StrValue = value, IsNull = value == null, IsReadOnly = readOnly,
				});
			}
			return tab;
		}

		/// <summary>Stores a cell's new value: under its definition, or the attribute for an attribute cell such as the name (the cell's current value objects are replaced by the text).</summary>
		public void TabCellModify(ELElement cell, string newValue, List<ADClientAble> currentValues)
		{
			if (cell == null)
				Name = newValue;
			else if (cell is MM2Attribute attribute && attribute.Vattr != K_VATTR.NONE)
				SetValue(attribute.Vattr, newValue);
			else
				SetValue(cell, newValue);
		}

		/// <summary>Applies the attribute values.</summary>
		public void F2ModifyByM2Attr(List<ARG_VAttrStringValue> values)
		{
			foreach (var v in values)
			{
				if (v.KVAttr == K_VATTR._name || v.KVAttr == K_VATTR.Name)
					Name = v.StrValue;
				else
					SetValue(v.KVAttr, v.StrValue);
			}
		}
	}
}
