/*
 * Keeps a text box limited to digits, one decimal separator and a leading minus sign by letting
 * each keystroke land and then undoing it when it breaks a rule. Key down takes a snapshot of the
 * text and selection. Text input start judges the typed character against that snapshot and sets a
 * flag. Key up then either restores the snapshot or swaps the other separator for the culture's,
 * so the control depends on that event order.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Input;
using System.Windows.Controls;

namespace Tea.Infrastructure
{
    public class NumericTextBox : TextBox
    {
        private string gLastText = "";
        private string gLastSelectedText = "";

        private int gLastSelStart;
        private int gLastSelLength;

        private bool gBackText;

        private readonly List<string> gAllowStrings = new List<string>
        {
            "0", "1", "2", "3", "4", "5", "6", "7", "8", "9", ".", ",", "-"
        };

        /// <summary>
        /// Read once when the control is built; if it is ",", a typed "." is accepted and turned
        /// into "," on key up.
        /// </summary>
        private readonly string gSeparator = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
        public bool AllowDecimal { get; set; }

        public bool AllowNegative { get; set; }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            try
            {
                gLastText = Text;
                gLastSelStart = SelectionStart;
                gLastSelLength = SelectionLength;
                gLastSelectedText = SelectedText;
                // Cleared here so that only a rejection found for this keystroke can trigger the
                // restore on key up.
                gBackText = false;
            }
            catch
            {
            }
            finally
            {
                base.OnKeyDown(e);
            }
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            try
            {
                if (gBackText)
                {
                    Text = gLastText;
                    // The selection is put back too, so a rejected key leaves the caret and
                    // highlight as they were.
                    Select(gLastSelStart, gLastSelLength);
                }
                else if (Text.Contains((gSeparator.Equals(".") ? "," : ".")))
                {
                    gLastSelStart = SelectionStart;
                    gLastSelLength = SelectionLength;

                    // For example, with separator ",", text "1.5" becomes "1,5", and the saved
                    // selection is reapplied after Text is assigned.
                    Text = Text.Replace((gSeparator.Equals(".") ? "," : "."), gSeparator);

                    Select(gLastSelStart, gLastSelLength);
                }
            }
            catch
            {
            }
            finally
            {
                base.OnKeyUp(e);
            }
        }

        protected override void OnTextInputStart(TextCompositionEventArgs e)
        {
            try
            {
                if (!gAllowStrings.Contains(e.Text))
                {
                    gBackText = true;
                }

                //it is a point or a comma
                if (e.Text.Equals(",") || e.Text.Equals("."))
                {
                    //if we don't allow decimal values or the text already has a point and there is no selection of the point

                    if ((!AllowDecimal) || (gLastText.Contains(gSeparator) && !gLastSelectedText.Contains(gSeparator)))
                    {
                        gBackText = true;
                    }
                }

                //if it's a minus sign and we don't want minus or we have a minus and no minus selected
                if (e.Text.Equals("-"))
                {
                    // A minus is accepted only when the caret was at the start before the key, and
                    // only once unless the existing minus is selected.
                    if ((!AllowNegative) || (gLastSelStart != 0) || (gLastText.Contains("-") && !gLastSelectedText.Contains("-")))
                    {
                        gBackText = true;
                    }
                }
            }
            catch
            {
            }
            finally
            {
                base.OnTextInputStart(e);
            }
        }
    }
}
