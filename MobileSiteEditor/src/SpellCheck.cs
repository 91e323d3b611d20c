using System;
using System.ComponentModel;
using System.Windows.Forms;
using mshtml;
using spellcheckvb;

namespace MobileSiteEditor
{
    public partial class SpellCheck : GDIform
    {
        // Private members
        private HTMLDocument doc;
        private spellcheckvb.spellcheck sc;
        private string[] arr;
        private string[] result;
        private int CountStart;
        private int st;
        private int len;
        private string strNew;
        private int count = 0;
        private string strword = "";

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Constructor
        /// </summary>
        /// 
        public SpellCheck(HTMLDocument tempdocedit)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            doc = tempdocedit;
            sc = new spellcheckvb.spellcheck();
            count = 0;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Reads the editor's current selection, loads the dictionary and highlights the first
        /// misspelled word.
        /// </summary>
        private void SpellCheck_Load(object sender, System.EventArgs e)
        {
            lblClose.Left = this.Width - 30;
            lblCaption.Text = "Spell Check";
            IHTMLTxtRange rDoc = null;
            if (Global.app.IsStatedTag(doc.selection.type, "text") || Global.app.IsStatedTag(doc.selection.type, "none"))
            {
                rDoc = (IHTMLTxtRange)doc.selection.createRange();
                // The range is kept in Global.app so that later replacements act on this
                // selection.
                Global.app._findRange = rDoc;
            }
            // Any other selection, such as an element or a control, leaves no text to check.
            txtText.Text = rDoc == null ? "" : rDoc.text;
            // Splits on spaces, line breaks and the punctuation listed here.
            arr = txtText.Text.Split(' ', '\n', '\r', '.', ',', ';', ':', '?');
            // The dictionary is loaded before the first SpellChecker call below, which uses
            // sc.SpellCheck and sc.Suggest.
            sc.LoadDictArray();
            lstSuggestions.Items.Clear();
            // The scan starts at index 0; the returned index is where the next Ignore resumes.
            CountStart = SpellChecker(0);
        }

        private void btnClose_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }


        /// <summary>
        /// Applies spell check to the current item.
        /// </summary>
        private void btnIgnore_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Resumes just past the word found last time, leaving that word unchanged.
                CountStart = SpellChecker(CountStart);
            }
            catch (Exception err)    // If text doesnt have more words to select
            {
                MsgBox.ShowError(err.Message);
            }
        }


        /// <summary>
        /// Replaces the highlighted word with the selected suggestion
        /// </summary>
        /// 
        private void btnChange_Click(object sender, System.EventArgs e)
        {
            // st and len come from the last SpellChecker call and mark the highlighted word.
            CountStart = ChangeWord(st, len);
        }

		/// <summary>
		/// Replaces the word at the given position in the document and the text box, then checks on
		/// </summary>
		/// 
        private int ChangeWord(int start, int len)
        {
            // Stops when the word no longer lies within the text. With a length of 20, a word at 16
            // of length 4 still fits, as 16 + 4 = 20.
            if (start + len <= txtText.Text.Length)  // to control its behavior else exceptions normally occur
            {
                try
                {
                    // The document is changed first, while txtText.SelectedText still holds the
                    // highlighted word, because assigning txtText.Text below resets the selection.
                    Global.app.FindReplaceOne(txtText.SelectedText, strNew, true, true);
                    string strOrg = txtText.Text;
                    txtText.Focus();
                    // With "teh cat", start 0, len 3 and strNew "the", this gives "the cat", and
                    // checking resumes at index 3.
                    strOrg = strOrg.Remove(start, len);
                    strOrg = strOrg.Insert(start, strNew);
                    txtText.Text = strOrg;
                    txtText.Select((start + strNew.Length), 0);     // Reposition cursor

                    // INITIATE SPELL CHECKER AGAIN
                    CountStart = SpellChecker(start + strNew.Length);

                    return CountStart;

                }
                catch (Exception err)    // If text doesnt have more words to select
                {
                    MsgBox.ShowError(err.Message);
                    // On failure, CountStart is returned unchanged so the next click retries from
                    // the same point.
                    return CountStart;
                }
            }
            else
            {
                btnChange.Enabled = false;   // no more words
                return txtText.Text.Length;
            }
        }

        private bool IgnoreWord(string strOld)
        {
            return true;
        }

        /// <summary>
        /// method used by button click to apply spell check and display suggestions
        /// </summary>
        /// 
        private int SpellChecker(int startFrom)
        {

            string strOrg = txtText.Text;

            int iStart;
            int count = 0;
            char[] arrTemp = strOrg.ToCharArray();

            // Nothing is left to check once startFrom reaches the end of the text.
            if (startFrom < txtText.Text.Length)  // to control its behavior else exceptions normally occur
            {
                for (int i = startFrom; i < arrTemp.Length; i++)
                {
                    strword = "";
                    // iStart keeps the word's first index, because i moves on while the word is
                    // read.
                    iStart = i;		// initializing starting position, when error word is found
                    // The loop has no bounds check. At the end of the text, reading past the last
                    // character throws, and the catch ends the word there.
                    try
                    {
                        while ((!char.IsWhiteSpace(arrTemp[i])) && (!char.IsPunctuation(arrTemp[i])))	// to count conclusive character of word
                        {
                            strword += arrTemp[i];
                            i++;
                            // count ends one past the last letter read. For "teh cat" from 0 it
                            // becomes 3.
                            count = i;
                        }
                    }
                    catch (Exception err)
                    {
                    }

                    txtText.SelectionStart = iStart;	// highlight misspelled word
                    st = iStart;

                    len = strword.Length;
                    txtText.SelectionLength = strword.Length;
                    txtText.Focus();

                    if (!sc.SpellCheck(strword))
                    {
                        result = sc.Suggest(strword);

                        lstSuggestions.Items.Clear();
                        for (int j = 0; j < result.Length; j++)
                        {
                            // Null entries in the suggestion array are skipped.
                            if (result[j] != null)
                                lstSuggestions.Items.Add(result[j]);
                        }
                        // Stopping here leaves the misspelled word selected and st, len and count
                        // pointing at it.
                        return count;
                    }
                }
                // No misspelled word is left, so the last word read is not changed.
                btnChange.Enabled = false;
                return count;
            }
            else
            {
                btnIgnore.Enabled = false;   // no more words
                btnChange.Enabled = false;
                return count;
            }
        }

        private void lstSuggestions_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (lstSuggestions.SelectedItem != null)
                strNew = lstSuggestions.SelectedItem.ToString();
        }
    }
}
