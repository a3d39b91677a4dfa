/// <summary>
/// Holds one mutable boolean value, read and written through Value.
/// </summary>
internal class BooleanOption
{
    bool _value;

    public bool Value
    {
        get
        {
            return _value;
        }
        set
        {
            _value = value;
        }
    }
}
