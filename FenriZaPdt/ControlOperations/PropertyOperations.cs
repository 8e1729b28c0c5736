/*
 * Sets a public property on an object by name through reflection, which MainForm uses for DataGrid
 * options. Both arguments are checked first, and a null or empty property name throws.
 */
namespace FenriZa.Pdt.ControlOperations
{
    #region Libraries

    using System;
    using System.Reflection;

    #endregion

    /// <summary>
    /// Class to handle operations to set properties for the controls
    /// </summary>
    public static class PropertyOperations
    {
        public static void SetProperty(object propertyObject, string property, object value)
        {
            if (propertyObject == null)
            {
                throw new ArgumentNullException("propertyObject");
            }

            if (string.IsNullOrEmpty(property))
            {
                throw new ArgumentNullException("property");
            }

            PropertyInfo info = propertyObject.GetType().GetProperty(property);

            // GetProperty matches the name exactly, case included. When the object's type has no
            // such property, the call does nothing instead of throwing.
            if (info != null)
            {
                info.SetValue(propertyObject, value, null);
            }
        }
    }
}
