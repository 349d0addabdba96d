/*
 * Two enums list template parts and document sections. Each starts with none at 0, the default
 * value of an unset field.
 */
namespace mibetix.DocDesigner.DocDesignerPages.DetailsPages
{
    public enum templateEnum
    {
        none,
        template,
        logo,
        cover,
        back,
        images,
        colors,
        fonts
    }
    public enum templateSections
    {
        none,
        cover,
        introduction,
        quoteitems,
        allowance,
        summary,
        terms,
        back,
    }


}
