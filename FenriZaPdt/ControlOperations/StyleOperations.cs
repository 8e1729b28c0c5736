/*
 * Applies named style settings from a list of StyleEntity records to buttons, labels, text boxes
 * and data grids, and reads single setting values back. The list lives in m_Styles and is set
 * either by Load, which starts an empty list, or by Save, which adopts the caller's list. One of
 * them must run before any AssignStyle call, because the lookups query m_Styles directly. Each
 * public AssignStyle finds the style by id and walks its items. It handles control-specific names
 * itself and passes the rest to the private Control overload, which handles colours and fonts.
 * Each item runs in its own try/catch, so a bad value skips only that item.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Linq;
using FenriZa.Pdt.Entities;

namespace FenriZa.Pdt.ControlOperations
{
    public class StyleOperations
    {

        #region Private Members

        /// <summary>
        /// Item names are compared with these after Trim and ToUpper, so an item named " background
        /// " matches Background.
        /// </summary>
        private const String Background = "BACKGROUND";
        private const String Foreground = "FOREGROUND";
        private const String PasswordTextBox = "PASSWORDTEXTBOX";
        private const String FontFamily = "FONTFAMILY";
        private const String FontSize = "FONTSIZE";
        private const String FontStyle = "FONTSTYLE";
        private const String FontWeight = "FONTWEIGHT";


        /// <summary>
        /// BACKCOLOUR is handled only for DataGrid, where it sets BackgroundColor; BACKGROUND on a
        /// grid goes to BackColor instead.
        /// </summary>
        private const String BackColour = "BACKCOLOUR";
        private const string HideRowSelector = "HIDEROWSELECTOR";
        private const string AlternatingBackColor = "ALTERNATINGBACKCOLOR";
        private const string SelectionBackColor = "SELECTIONBACKCOLOR";
        private const string SelectionForeColor = "SELECTIONFORECOLOR";
        private const string RowHeight = "ROWHEIGHT";

        

        /// <summary>
        /// Null until Load or Save runs. Save keeps the caller's list itself, so later changes the
        /// caller makes to that list show up here.
        /// </summary>
        List<StyleEntity> m_Styles; 

        #endregion

        #region Public Method

        /// <summary>
        /// Starts an empty list, so every lookup finds nothing until Save supplies styles.
        /// </summary>
        public void Load()
        {
            m_Styles = new List<StyleEntity>();

            
        }

        /// <summary>
        /// Adopts styles as the store and then calls the private Save; passing null throws before
        /// anything changes.
        /// </summary>
        public void Save(List<StyleEntity> styles)
        {
            if (styles == null)
            {
                throw new ArgumentNullException("styles");
            }

            // The previous list is cleared, so anyone still holding it sees it emptied. The list
            // already held is kept as it is.
            if (m_Styles != null && m_Styles != styles)
            {
                m_Styles.Clear();
                m_Styles = null;
            }
            m_Styles = styles;
            Save();
        }

        /// <summary>
        /// A styleId of -1 leaves the control untouched, as does an id with no match; with
        /// duplicate ids the first in m_Styles wins. The query runs outside the try, so it throws
        /// if neither Load nor Save has run.
        /// </summary>
        public void AssignStyle(Button control, int styleId)
        {
            if (control == null)
            {
                throw new ArgumentNullException("control");
            }

            if (styleId != -1)
            {

                // get the style entity from the configured styles for the provided styleId
                StyleEntity styleEntity = (from s in m_Styles where s.StyleId == styleId select s).FirstOrDefault();
                if (styleEntity != null)
                {
                    // apply the configurations for the found style entity
                    foreach (StyleItemEntity styleItem in styleEntity.StyleItems)
                    {
                        try
                        {
                            // Buttons take only the shared colour and font names; an unknown name
                            // falls through the private switch and changes nothing.
                            AssignStyle(control, styleItem);
                            
                        }
                        catch
                        {
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same lookup and per-item handling as the Button overload; labels have no names of their
        /// own.
        /// </summary>
        public void AssignStyle(Label control, int styleId)
        {
            if (control == null)
            {
                throw new ArgumentNullException("control");
            }

            if (styleId != -1)
            {
                StyleEntity styleEntity = (from s in m_Styles where s.StyleId == styleId select s).FirstOrDefault();
                if (styleEntity != null)
                {
                    foreach (StyleItemEntity styleItem in styleEntity.StyleItems)
                    {
                        try
                        {
                            AssignStyle(control, styleItem);
                        }
                        catch
                        {
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds PASSWORDTEXTBOX to the shared names; every other name goes to the private overload.
        /// </summary>
        public void AssignStyle(TextBox control, int styleId)
        {
            if (control == null)
            {
                throw new ArgumentNullException("control");
            }

            if (styleId != -1)
            {
                StyleEntity styleEntity = (from s in m_Styles where s.StyleId == styleId select s).FirstOrDefault();
                if (styleEntity != null)
                {
                    foreach (StyleItemEntity styleItem in styleEntity.StyleItems)
                    {
                        try
                        {
                            String name = styleItem.Name.Trim().ToUpper();
                            switch (name)
                            {
                                case PasswordTextBox:
                                    // A blank or all-space value leaves the box as it is;
                                    // otherwise the first non-space character masks input, so "
                                    // *x" gives '*'.
                                    if (!String.IsNullOrEmpty(styleItem.Value.ToString().Trim()))
                                    {
                                        // PasswordChar masks text only in a single-line box, so
                                        // Multiline is switched off first.
                                        control.Multiline = false;
                                        control.PasswordChar = styleItem.Value.ToString().Trim()[0];
                                    }
                                    break;
                                default:
                                    AssignStyle(control, styleItem);
                                    break;
                            }
                        }
                        catch
                        {
                        }
                    }
                }
            }
        }


        /// <summary>
        /// When the grid has at least one table style, row-related settings go to TableStyles[0] by
        /// property name through PropertyOperations.SetProperty; otherwise they go to the grid
        /// itself. Table styles after the first are never touched.
        /// </summary>
        public void AssignStyle(DataGrid control, int styleId)
        {
            if (control == null)
            {
                throw new ArgumentNullException("control");
            }

            if (styleId != -1)
            {
                StyleEntity styleEntity = (from s in m_Styles where s.StyleId == styleId select s).FirstOrDefault();
                if (styleEntity != null)
                {
                    foreach (StyleItemEntity styleItem in styleEntity.StyleItems)
                    {
                        try
                        {
                            String name = styleItem.Name.Trim().ToUpper();
                            Boolean hideRowSelector;
                            switch (name)
                            {
                                case BackColour:
                                    // Sets the grid's BackgroundColor whether or not table styles
                                    // exist.
                                    control.BackgroundColor = GetColour(styleItem.Value.ToString().Trim());
                                    break;
                                case HideRowSelector:
                                    // The value is inverted: "true" hides the row headers by
                                    // making RowHeadersVisible false. Text that is not a boolean
                                    // throws, and the item is skipped.
                                    hideRowSelector = !Convert.ToBoolean(styleItem.Value.ToString().Trim(), System.Globalization.CultureInfo.InvariantCulture);
                                    if (control.TableStyles.Count == 0)
                                    {
                                        control.RowHeadersVisible = hideRowSelector;
                                    }
                                    else
                                    {

                                        PropertyOperations.SetProperty(control.TableStyles[0], "RowHeadersVisible", hideRowSelector);
                                    }
                                    
                                    break;
                                case Background:
                                    if (control.TableStyles.Count == 0)
                                    {
                                        // With no table styles, BACKGROUND and FOREGROUND set the
                                        // grid's own BackColor and ForeColor through the shared
                                        // handler.
                                        AssignStyle(control, styleItem);
                                    }
                                    else
                                    {
                                        PropertyOperations.SetProperty(control.TableStyles[0], "BackColor", GetColour(styleItem.Value.ToString().Trim()));
                                    }
                                    break;
                                case Foreground:
                                    if (control.TableStyles.Count == 0)
                                    {
                                        AssignStyle(control, styleItem);
                                    }
                                    else
                                    {
                                        PropertyOperations.SetProperty(control.TableStyles[0], "ForeColor", GetColour(styleItem.Value.ToString().Trim()));
                                    }
                                    break;
                                case AlternatingBackColor:
                                     // Same split as the other colours, with the test written the
                                     // other way round; without table styles the grid's own
                                     // property is set by name.
                                     if (control.TableStyles.Count >= 1)
                                     {
                                         PropertyOperations.SetProperty(control.TableStyles[0], "AlternatingBackColor", GetColour(styleItem.Value.ToString().Trim()));
                                     }
                                     else
                                     {
                                        PropertyOperations.SetProperty(control, "AlternatingBackColor", GetColour(styleItem.Value.ToString().Trim()));
                                     }
                                    
                                    break;
                                case SelectionBackColor:
                                    if (control.TableStyles.Count == 0)
                                    {
                                        control.SelectionBackColor = GetColour(styleItem.Value.ToString().Trim());
                                    }
                                    else
                                    {
                                        PropertyOperations.SetProperty(control.TableStyles[0], "SelectionBackColor", GetColour(styleItem.Value.ToString().Trim()));
                                    }
                                    
                                    break;
                                case SelectionForeColor:
                                    if (control.TableStyles.Count == 0)
                                    {
                                        control.SelectionForeColor = GetColour(styleItem.Value.ToString().Trim());
                                    }
                                    else
                                    {
                                        PropertyOperations.SetProperty(control.TableStyles[0], "SelectionForeColor", GetColour(styleItem.Value.ToString().Trim()));
                                    }
                                    
                                    break;

                                case RowHeight:
                                    int height;
                                    // Parsed before the branch, so a value such as "24px" throws
                                    // and changes neither the grid nor the table style.
                                    height = int.Parse(styleItem.Value.ToString().Trim(), System.Globalization.CultureInfo.InvariantCulture);
                                    if (control.TableStyles.Count == 0)
                                    {
                                        control.PreferredRowHeight = height;
                                    }
                                    else
                                    {
                                        PropertyOperations.SetProperty(control.TableStyles[0], "PreferredRowHeight", height);
                                    }
                                    
                                    break;
                                default:
                                    // Font names and anything unrecognised go to the shared
                                    // handler, which ignores names it does not know.
                                    AssignStyle(control, styleItem);
                                    break;

                            }

                            
                        }
                        catch
                        {
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns default(T) when the style or item is missing, when m_Styles is still null, or
        /// when conversion fails, so an int lookup of "abc" gives 0 just as a missing item does.
        /// Names match case-insensitively but are not trimmed, unlike in AssignStyle.
        /// </summary>
        public T GetValue<T>(int styleId, String styleName)
        {
            T obj = default(T);
            try
            {
                StyleEntity styleEntity = (from s in m_Styles where s.StyleId == styleId select s).FirstOrDefault();
                if (styleEntity != null)
                {
                    StyleItemEntity styleItem = (from s in styleEntity.StyleItems where String.Equals(s.Name, styleName, StringComparison.OrdinalIgnoreCase) select s).FirstOrDefault();
                    if (styleItem != null)
                    {
                        // Uses the invariant culture, so a stored "24" becomes 24 when T is int.
                        obj = (T)Convert.ChangeType(styleItem.Value, typeof(T), System.Globalization.CultureInfo.InvariantCulture);
                    }
                }
            }
            catch
            {
            }

            return obj;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Handles the names every control shares and ignores any other. Font settings rebuild the
        /// font from control.Font, so items apply in list order and each keeps what earlier ones
        /// set.
        /// </summary>
        private void AssignStyle(Control control, StyleItemEntity styleItem)
        {
            String name = styleItem.Name.Trim().ToUpper();
            switch (name)
            {
                case Background:
                    control.BackColor = GetColour(styleItem.Value.ToString().Trim());
                    break;
                case Foreground:
                    control.ForeColor = GetColour(styleItem.Value.ToString().Trim());
                    break;
                case FontFamily:
                    // Replaces only the family, keeping the current size and style.
                    control.Font = new Font(styleItem.Value.ToString().Trim(), control.Font.Size, control.Font.Style);
                    break;
                case FontSize:
                    // The invariant culture means "10.5" gives 10.5 points whatever the device
                    // culture.
                    control.Font = new Font(control.Font.Name, (float)Convert.ToDouble(styleItem.Value, System.Globalization.CultureInfo.InvariantCulture), control.Font.Style);
                    break;
                case FontStyle:
                    // Flags are OR-ed onto the current style and never removed. Only ITALIC,
                    // STRIKEOUT and UNDERLINE are recognised, so "bold" here does nothing.
                    if (styleItem.Value.ToString().Trim().ToUpper() == "ITALIC")
                    {
                        control.Font = new Font(control.Font.Name, control.Font.Size, control.Font.Style | System.Drawing.FontStyle.Italic);
                    }
                    else if (styleItem.Value.ToString().Trim().ToUpper() == "STRIKEOUT")
                    {
                        control.Font = new Font(control.Font.Name, control.Font.Size, control.Font.Style | System.Drawing.FontStyle.Strikeout);
                    }
                    else if (styleItem.Value.ToString().Trim().ToUpper() == "UNDERLINE")
                    {
                        control.Font = new Font(control.Font.Name, control.Font.Size, control.Font.Style | System.Drawing.FontStyle.Underline);
                    }
                    break;
                case FontWeight:
                    // Matches any value containing BOLD, so "SemiBold" also sets full bold; other
                    // values leave the font unchanged.
                    if (styleItem.Value.ToString().Trim().ToUpper().Contains("BOLD"))
                    {
                        control.Font = new Font(control.Font.Name, control.Font.Size, control.Font.Style | System.Drawing.FontStyle.Bold);
                    }
                    break;
            }
        }

        private void Save()
        {
            
        }

        /// <summary>
        /// Reads characters 3-8 as hex pairs for red, green and blue and ignores the first three,
        /// so "#FF1A2B3C" gives R 26, G 43, B 60, fully opaque. A string shorter than nine
        /// characters, or one with a non-hex pair, throws; every caller's catch absorbs it.
        /// </summary>
        private static Color GetColour(string colour)
        {
            return Color.FromArgb(
                int.Parse(colour.Substring(3, 2), System.Globalization.NumberStyles.HexNumber),
                int.Parse(colour.Substring(5, 2), System.Globalization.NumberStyles.HexNumber),
                int.Parse(colour.Substring(7, 2), System.Globalization.NumberStyles.HexNumber));

        }

        #endregion

    }
}
