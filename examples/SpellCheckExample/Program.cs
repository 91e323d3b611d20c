// Example: the spell checker (spellcheckvb). Loads dict-large.txt from the working folder and, for
// each word given on the command line, prints that it is spelled right or the suggestions.
using System;
using System.Linq;

class Program
{
    static void Main(string[] args)
    {
        spellcheckvb.spellcheck checker = new spellcheckvb.spellcheck();
        checker.LoadDictArray();
        foreach (string word in args)
        {
            if (checker.SpellCheck(word))
                Console.WriteLine(word + ": spelled right");
            else
                Console.WriteLine(word + ": suggestions " + string.Join(", ", checker.Suggest(word).Where(s => s != null)));
        }
    }
}
