/*
 * Holds a name paired with an integer ID, with Blazor warning BL0005 suppressed file-wide.
 */
#pragma warning disable BL0005 // Component parameter should not be set outside of its component.
namespace mibetix.MelbeVik.Pages.CRM.CustomerPages.DetailsPages;

public class contractLength
{
    /// <summary>
    /// Has no initializer, so it stays null until assigned.
    /// </summary>
    public string Name { get; set; }
    public int ID { get; set; }
}
