/*
 * Carries a single nullable decimal, Expr1, and no key.
 */
namespace mibetix.shared.ModelsCore;

public class TotalInvRevView
{
    public decimal? Expr1 { get; set; }
}
