/// <summary>
/// Tells an ordinary item prop from a currency prop.
/// </summary>
public enum PropType
{
    Item,
    Currency
}
