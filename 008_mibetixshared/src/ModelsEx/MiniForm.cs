/*
 * Pairs a form's GUID with its name and two processed type descriptions.
 */
namespace mibetix.shared.ModelsEx
{
    public class MiniForm
    {
        public Guid FormID { get; set; }
        public string? FormName { get; set; }
        public string? FormTypeProcessed { get; set; }
        public string? JobTypeProcessed { get; set; }
    }
}
