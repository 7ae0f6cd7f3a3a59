using UnityEngine;

/// <summary>
/// These attributes only store bounds for inspector drawers to read; they clamp nothing themselves.
/// </summary>
public class TOD_MinAttribute : PropertyAttribute 
{
    // Min for float fields.

    public float min;

    public TOD_MinAttribute(float min)
    {
        this.min = min;
    }
}

public class TOD_MaxAttribute : PropertyAttribute
{
    // Max for float fields.

    public float max;

    public TOD_MaxAttribute(float max)
    {
        this.max = max;
    }
}

public class TOD_RangeAttribute : PropertyAttribute
{
    // Range for float fields.

    public float min;
    public float max;

    /// <summary>
    /// min and max are stored as given; nothing checks that min is at most max.
    /// </summary>
    public TOD_RangeAttribute(float min, float max)
    {
        this.min = min;
        this.max = max;
    }
}
