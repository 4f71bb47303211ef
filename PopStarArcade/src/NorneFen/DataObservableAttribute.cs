using System;

namespace NorneFen
{
    /// <summary>
    /// Marks a field or property that UIDialogBase.UpdateData fills, by name, when the dialog
    /// reports that value changed.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public sealed class DataObservableAttribute : Attribute
    {
    }
}
