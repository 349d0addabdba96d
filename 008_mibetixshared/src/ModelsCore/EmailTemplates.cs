/*
 * Describes a stored email template by ID, name, description and XAML body. Both
 * RecentFormatString and ToString return just the template name.
 */
namespace mibetix.shared.ModelsCore
{
    public class EmailTemplates
    {
        public long templateID { get; set; }
        public string TemplateName { get; set; }
        public string TemplateXaml { get; set; }
        public string TemplateDescription { get; set; }
        public string RecentFormatString => TemplateName;

        public override string ToString()
        {
            return TemplateName;
        }
    }
}
