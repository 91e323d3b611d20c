/*
 * Checks words against a word list loaded from a text file, and proposes replacements for words it
 * does not find. LoadDictArray must run first. It fills the one shared array that SpellCheck and
 * Suggest both read, and both depend on the file's line order. SpellCheck binary-searches the
 * array, so entries must be sorted by the ordinal order of their lowercased text. Suggest scans
 * only the run of entries that share the word's first letter, filters them by the phonetic key
 * from Soundex, and ranks them with WordSimilarity. PrepForSpellCheck is a separate character
 * filter that callers can apply before checking.
 */
using System;

namespace spellcheckvb
{
    public class spellcheck
    {
        /// <summary>
        /// This is a relative path, so StreamReader resolves it against the process's current
        /// working directory.
        /// </summary>
        const string cstRelativeDictPath = "dict-large.txt";

        /// <summary>
        /// Holds the entries in file order, each still starting with '\n'. It is null until
        /// LoadDictArray runs and is replaced whole on each call.
        /// </summary>
        string[] strDictArray;

        public spellcheck()
        {
           
        }

        /// <summary>
        /// Reads the whole file with one ReadToEnd call and keeps no reader open once the split is
        /// done.
        /// </summary>
        public void LoadDictArray()
        {
            var swDict = new System.IO.StreamReader(cstRelativeDictPath);
            var txtDict = swDict.ReadToEnd();
            // Splitting on '\r' alone leaves the '\n' of each CRLF line ending at the start of
            // every following entry; a '\n' is put before the first entry too, so that every
            // entry starts with the character that lookups strip with Substring(1).
            this.strDictArray = ("\n" + txtDict).Split('\r');
            swDict.Close();
        }

        /// <summary>
        /// Returns true when every character except the last is an ASCII letter, apostrophe or
        /// hyphen. A bad last character only keeps the flag the previous character set. So "dog."
        /// gives true, "do.g" false and "." false, and an empty word never enters the loop and
        /// gives false.
        /// </summary>
        public bool PrepForSpellCheck(object strWord)
        {
            bool boolPrepForSpellCheck = false;
            int intCount;
            string objChar;
            string strChars;

            strChars = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ'-";
            objChar = "";

            int intWordLen = Microsoft.VisualBasic.Strings.Len(strWord);
            for (intCount = 1; intCount <= intWordLen; intCount++)
            {
                objChar = Microsoft.VisualBasic.Strings.Mid(Convert.ToString(strWord), intCount, 1);
                // Binary comparison matches exact characters, which is why both cases are listed;
                // accented letters are not in the set and fail.
                if (Microsoft.VisualBasic.Strings.InStr(strChars, objChar, Microsoft.VisualBasic.CompareMethod.Binary) > 0)
                    boolPrepForSpellCheck = true;
                else if (intCount < Microsoft.VisualBasic.Strings.Len(strWord))
                {
                    boolPrepForSpellCheck = false;
                    break;
                }

            }
            return boolPrepForSpellCheck;
        }

        /// <summary>
        /// The search lowercases both sides and compares them ordinally, so it finds a word only
        /// where the array follows that same ordering.
        /// </summary>
        public bool SpellCheck(object strWord)
        {
            int lngLeft, lngRight, lngMiddle;
            bool blnSpellCheck;
            // Words of zero or one character are reported as correct without any lookup.
            if (Microsoft.VisualBasic.Strings.Len(strWord) > 1)
            {
                blnSpellCheck = false;
                string[] dict = strDictArray;
                // For a .NET string array LBound is 0 and UBound is Length - 1.
                lngLeft = Microsoft.VisualBasic.Information.LBound(dict, 1);
                lngRight = Microsoft.VisualBasic.Information.UBound(dict, 1);
                while (lngLeft <= lngRight)
                {
                    // With 100 entries the first midpoint is (0 + 99) / 2 = 49; if that entry
                    // sorts below the word, left becomes 50 and the next midpoint is 74.
                    lngMiddle = (lngLeft + lngRight)/2;
                    string dictWord;
                    dictWord = dict[lngMiddle];

                    // Drops the leading '\n' that every entry, the first included, has after the
                    // split.
                    dictWord = dictWord.Substring(1);
                    
                    string compareWordL = Microsoft.VisualBasic.Strings.LCase(dictWord);
                    string compareWordT = Microsoft.VisualBasic.Strings.LCase(Convert.ToString(strWord));
                    if (string.CompareOrdinal(compareWordL, compareWordT) == 0)
                    {
                        blnSpellCheck = true;
                        break;
                    }
                    else
                    {
                        compareWordL = Microsoft.VisualBasic.Strings.LCase(dictWord);
                        compareWordT = Microsoft.VisualBasic.Strings.LCase(Convert.ToString(strWord));
                        // An entry below the word drops the left half including the middle,
                        // otherwise the right half goes; when left passes right the result stays
                        // false.
                        if (string.CompareOrdinal(compareWordL, compareWordT) < 0)
                            lngLeft = lngMiddle + 1;
                        else
                        {
                            lngRight = lngMiddle - 1;
                        }
                    }
                }
            }
            else
            {
                blnSpellCheck = true;
            }
            return blnSpellCheck;
        }

        /// <summary>
        /// Keeps the first character uppercased and codes each later letter as a digit group.
        /// Vowels, H, W, Y and non-letters add nothing, so repeats collapse even across them:
        /// "Robert" gives "R196", and "Tuck" gives "T3" because k repeats c's 3. The key is never
        /// truncated or padded.
        /// </summary>
        object Soundex(object strString)
        {
            int intCount;
            object intCC = default(object);
            object Soundex = default(object);
            Soundex = Microsoft.VisualBasic.Strings.UCase(Microsoft.VisualBasic.Strings.Left(Convert.ToString(strString), 1));
            int intLen = Microsoft.VisualBasic.Strings.Len(strString);
            for (intCount = 2; intCount <= intLen; intCount++)
            {
                intCC = Microsoft.VisualBasic.Strings.UCase(Microsoft.VisualBasic.Strings.Mid(Convert.ToString(strString), intCount, 1));
                string compareIntCC = Convert.ToString(intCC);
                if (compareIntCC == "B" || compareIntCC == "P")
                    intCC = "1";
                else if (compareIntCC == "F" || compareIntCC == "V")
                    intCC = "2";
                else if (compareIntCC == "C" || compareIntCC == "K" || compareIntCC == "S")
                    intCC = "3";
                else if (compareIntCC == "G" || compareIntCC == "J")
                    intCC = "4";
                else if (compareIntCC == "Q" || compareIntCC == "X" || compareIntCC == "Z")
                    intCC = "5";
                else if (compareIntCC == "D" || compareIntCC == "T")
                    intCC = "6";
                else if (compareIntCC == "L")
                    intCC = "7";
                else if (compareIntCC == "M" || compareIntCC == "N")
                    intCC = "8";
                else if (compareIntCC == "R")
                    intCC = "9";
                else
                {
                    intCC = "";
                }
                // The first letter stays a letter, so a following letter of its own group is still
                // coded: "Lloyd" gives "L76".
                if (Microsoft.VisualBasic.Strings.Right(Convert.ToString(Soundex), 1) != Convert.ToString(intCC))
                    Soundex = Convert.ToString(Soundex) + Convert.ToString(intCC);
            }
            return Soundex;
        }

        /// <summary>
        /// Starts at 3 minus the length difference and adds one for each position, up to the
        /// shorter length, where the characters match counting from the front, and one for each
        /// where they match counting from the back. It divides by 2 * len(strWord) + 3, so an
        /// identical word scores 1.0. "teh" against "the" gives (3 + 1 + 1) / 9 ≈ 0.556, and the
        /// score goes negative when lengths differ by more than 3 with few matches.
        /// </summary>
        object WordSimilarity(object strWord, object strSimilarWord)
        {
            int intCount;
            int intMaxLen;
            int strWordLen = Microsoft.VisualBasic.Strings.Len(strWord);
            int strSimilarWordLen = Microsoft.VisualBasic.Strings.Len(strSimilarWord);
            int intFudgeFactor = 3;
            intMaxLen = strWordLen + strWordLen + intFudgeFactor;
            intFudgeFactor -= Math.Abs(strWordLen - strSimilarWordLen);
            for (intCount = 1; intCount <= strWordLen; intCount++)
            {
                if (intCount <= strSimilarWordLen)
                {
                    if (Microsoft.VisualBasic.Strings.LCase(Microsoft.VisualBasic.Strings.Mid(Convert.ToString(strWord), intCount, 1)) == Microsoft.VisualBasic.Strings.LCase(Microsoft.VisualBasic.Strings.Mid(Convert.ToString(strSimilarWord), intCount, 1)))
                        intFudgeFactor += 1;
                    // These indexes count from the end of each word: for lengths 5 and 3 at
                    // intCount 1 they compare characters 5 and 3.
                    int tempIndex = strWordLen - intCount + 1;
                    int sswLen = strSimilarWordLen - intCount + 1;
                    if (Microsoft.VisualBasic.Strings.LCase(Microsoft.VisualBasic.Strings.Mid(Convert.ToString(strWord), tempIndex, 1)) == Microsoft.VisualBasic.Strings.LCase(Microsoft.VisualBasic.Strings.Mid(Convert.ToString(strSimilarWord), sswLen, 1)))
                        intFudgeFactor += 1;
                }
            }
            return Convert.ToDouble(intFudgeFactor) / Convert.ToDouble(intMaxLen);
        }

        /// <summary>
        /// Returns up to 10 entries that share the word's first letter and Soundex key, ordered by
        /// descending WordSimilarity score.
        /// </summary>
        public string[] Suggest(object strWord)
        {
            double dblVal;
            double[] dblArr;
            int lngLeft;
            int intSuggestMax;
            const int intConstantMaxSuggestions = 10;
            string[] Suggest;
            string strInsert = null;
            string[] arrInsert;
            int intLoop;
            string[] dict = strDictArray;

            var strSoundex = Soundex(strWord);
            lngLeft = 0;


            string strDictItem;


            // The scan stops at the first entry with a matching initial, ignoring case. The next
            // loop ends at the first entry with a different initial, so only that one contiguous
            // block is examined.
            while (lngLeft <= Microsoft.VisualBasic.Information.UBound(dict, 1))
            {
                strDictItem = dict[lngLeft];
                strDictItem = strDictItem.Substring(1);
                if (Microsoft.VisualBasic.Strings.LCase(Microsoft.VisualBasic.Strings.Left(strDictItem, 1)) != Microsoft.VisualBasic.Strings.LCase(Microsoft.VisualBasic.Strings.Left(Convert.ToString(strWord), 1)))
                    lngLeft += 1;
                else
                    break;

  
            }
            while (lngLeft <= Microsoft.VisualBasic.Information.UBound(dict, 1))
            {
                strDictItem = dict[lngLeft];
                strDictItem = strDictItem.Substring(1);
                if (Microsoft.VisualBasic.Strings.LCase(Microsoft.VisualBasic.Strings.Left(strDictItem, 1)) == Microsoft.VisualBasic.Strings.LCase(Microsoft.VisualBasic.Strings.Left(Convert.ToString(strWord), 1)))
                {
                    // Soundex uppercases the first character, so the initial's case does not
                    // change the key. Matches are joined with '|', so an entry containing '|'
                    // would come back as two candidates.
                    if (Convert.ToString(Soundex(strDictItem)) == Convert.ToString(strSoundex))
                        if (string.IsNullOrEmpty(strInsert))
                            strInsert = strDictItem;
                        else
                        {
                            strInsert +=  "|" + strDictItem;
                        }
                    lngLeft += 1;
                }
                else
                    break;

            }

            arrInsert = Microsoft.VisualBasic.Strings.Split(strInsert, "|");
            // intSuggestMax is the last slot index: the candidates' UBound, capped at 9.
            if (Microsoft.VisualBasic.Information.UBound(arrInsert, 1) < intConstantMaxSuggestions)
                intSuggestMax = Microsoft.VisualBasic.Information.UBound(arrInsert, 1);
            else
            {
                intSuggestMax = intConstantMaxSuggestions - 1;
            }
            Suggest = new string[intSuggestMax + 1];
            dblArr = new double[intSuggestMax + 1];
            // Inserts each candidate into a list kept in descending order of score. A candidate
            // starts in the last slot and moves up while its score beats the slot's, pushing that
            // occupant down one, and whatever held the last slot is dropped. Slots start at score
            // 0 with null strings, so candidates scoring 0 or less never enter, unfilled slots
            // stay null, and a tie leaves the earlier candidate above. Scores [0.8, 0.5, 0.0] plus
            // a new 0.6 become [0.8, 0.6, 0.5].
            foreach (string strPassTemp in arrInsert)
            {
                dblVal = Convert.ToDouble(WordSimilarity(strWord, strPassTemp));
                intLoop = intSuggestMax;
                while (dblVal > dblArr[intLoop])
                {
                    if (intLoop < intSuggestMax)
                    {
                        Suggest[intLoop + 1] = Suggest[intLoop];
                        dblArr[intLoop + 1] = dblArr[intLoop];
                    }
                    Suggest[intLoop] = strPassTemp;
                    dblArr[intLoop] = dblVal;
                    --intLoop;
                    // Once the candidate holds slot 0 there is no slot above it to compare, so the
                    // loop ends.
                    if (intLoop == -1)
                    {
                        break;
                    }
                }
            }
            return Suggest;
        }

    }


}
