/*
 * Carries an order type code together with its payload as a JSON string.
 */
namespace mibetix.shared.Extensions;
public class MobileOrderResult
{
	public int OrderType { get; set; }
	public string JsonString { get; set; }
}
