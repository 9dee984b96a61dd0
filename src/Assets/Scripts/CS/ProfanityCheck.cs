using UnityEngine;

[System.Serializable]
public class ProfanityCheck : MonoBehaviour
{
    public string[] words;

    // boolean method that is currently used before submitting a car. Could be used elsewhere if needed.
    public virtual bool CheckString(string textString)
    {
        string nameCheck = null;
        nameCheck = textString.ToLower();

        // any name containing this word is rejected outright
        int rejected = 0;
        if (nameCheck.Contains("fuck"))
        {
            rejected = 1;
        }
        else
        {
            // Entries in words should be lowercase, because they are compared against the lowered
            // text.
            for (int w = 0; w < words.Length; w++)
            {
                int curlength;
                curlength = 0;
                int foundspot;
                foundspot = 0;
                string adjacentChar = null;
                // A listed word is rejected only when it stands alone. If words holds "cat", then
                // "cat", "cat box" and "the cat" are rejected, while "concatenate" passes.
                if (nameCheck.Contains(words[w]))
                {
                    // Equal length plus Contains means the whole text is the word.
                    if (nameCheck.Length == words[w].Length)
                    {
                        // if the name is the bad word exactly, NO DICE!
                        rejected = 1;
                        break;
                    }
                    else if (nameCheck.Contains(words[w] + " "))
                    {
                        // is the cursed word is at the beginning of the string?
                        foundspot = nameCheck.IndexOf(words[w]);
                        if (foundspot == 0)
                        {
                            // yep the cursed word is at the beginning of the string, NO DICE!
                            rejected = 1;
                            break;
                        }
                        else
                        {
                            // let's see if there is a space before the cursed word
                            adjacentChar = nameCheck.Substring(foundspot - 1, 1);
                            if (adjacentChar == " ")
                            {
                                // the cursed word is alone, NO DICE!
                                rejected = 1;
                                break;
                            }
                        }
                    }
                    else if (nameCheck.Contains(" " + words[w]))
                    {
                        // is the cursed word at the end of the string?
                        curlength = words[w].Length;
                        foundspot = nameCheck.IndexOf(words[w]);
                        // A match ending exactly at the end of the text rejects it.
                        if (nameCheck.Length != (foundspot + curlength))
                        {
                            // nope the cursed word isn't at the end of the string
                            // let's see if there is a space after the cursed word
                            adjacentChar = nameCheck.Substring(foundspot + 1, 1);
                            if (adjacentChar == " ")
                            {
                                // the cursed word is alone, NO DICE!
                                rejected = 1;
                                break;
                            }
                        }
                        else
                        {
                            // yep the cursed word is at the end of the string, NO DICE!
                            rejected = 1;
                            break;
                        }
                    }
                }
            }
        }
        bool isProfane = false;
        if(rejected == 1)
            isProfane = true;
        return isProfane;
    }
}
