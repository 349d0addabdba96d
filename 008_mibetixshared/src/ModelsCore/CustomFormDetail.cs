/*
 * Declares an empty model class in the shared core models namespace that carries no data.
 */
namespace mibetix.shared.ModelsCore
{
    public class CustomFormDetail
    {
    }
}
