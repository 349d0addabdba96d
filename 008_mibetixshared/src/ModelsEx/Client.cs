namespace mibetix.shared.ModelsEx;

/// <summary>
/// The client an app email is sent about; the emailers take it as the first item of their
/// argument array.
/// </summary>
public class Client
{
}
