namespace mibetix.shared.ModelsEx;

/// <summary>
/// The user an app email is sent for; the emailers take it as the second item of their argument
/// array.
/// </summary>
public class User
{
}
