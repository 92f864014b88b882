// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
namespace RenmeNia.API.icw2elem
{
	public enum K_VATTR
	{
		NONE,
		ATTR_ONAME,
		ATTR_SELECT_TADCLASS_IF,
		AttributePattern_GeneralTemplateBind,
		AttributePattern_TemplateBinding,
		AttributePattern_TypedName,
		CLCLASIFIERPKGVISIBILITY_SEQ_TCLASSIFIER,
		CLPARAMMODEL_CLPARAMMODEL_SEQ_TPSTEREO,
		DescText,
		EnumerationPattern_GeneralTemplateBind,
		EnumerationPattern_TemplateBinding,
		IwVATTRMMbasedOnElem,
		KVA_NORMAL,
		MMALLOWEDSTEREOTYPE_SEQ_TSTEREO,
		MMELEMENT_SEQ_TCREATETEMPLATE,
		MMStereotypeAble_Stereotype,
		MOOT,
		Name,
		NumberedBranch,
		ReqText,
		SimpleRectangularDiaProp_IgnoreLeafProps,
		VA_SCRIPTID,
		ValueProperty_Value,
		_ACTIONRECIPIENTINCLUSION,
		_CONSTRAINT,
		_CONTENTRECIPIENTINCLUSION,
		_MESSAGEBODY,
		_MESSAGESUBJECT,
		_name,
		gvcSTEREOTYPE
	}
}
