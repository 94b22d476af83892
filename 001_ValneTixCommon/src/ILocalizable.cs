/// <summary>
/// Marks a form or control whose text comes from localized resources; the form viewers list the
/// types that carry it. It lives in the global namespace because the forms of every program name it
/// without a using.
/// </summary>
public interface ILocalizable
{
}
