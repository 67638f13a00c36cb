/*
 * Renders one family history row: a dated message line on an alternating background. CommitData
 * casts the bound data and fills the labels only when the entry has a positive time. It hands the
 * raw description code to PrintMsg, which turns an underscore-and-hash encoded code into a colored
 * sentence using XmlModel language strings and string.Format.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;

public class UIFamilyHistoryItemRenderer : UIItemRenderer
{
    private UILabel mLblMessage;

    private UILabel mLblTime;

    private UISprite mSprBack;

    private UISprite mSprLine;

    protected override void Start()
    {
        this.mLblMessage = UnityHelper.GetLabel(base.transform, "Label");
        this.mLblTime = UnityHelper.GetLabel(base.transform, "Time");
        this.mSprBack = UnityHelper.GetSprite(base.transform, "Back");
        this.mSprLine = UnityHelper.GetSprite(base.transform, "Line");
        base.Start();
    }

    protected override void CommitData()
    {
        if (this.mData != null)
        {
            var bindHistory = mData as FamilyHistoryData;
            // A time of zero or less produces an empty row: both texts are cleared and the divider
            // line is hidden.
            if (bindHistory.value.mtime > 0)
            {
                this.mLblMessage.text = this.PrintMsg(bindHistory.value.desc);
                // Only month and day are shown, for example "3/14". The timestamp is converted
                // twice, once for each part.
                this.mLblTime.text = TimeHelper.GetTime((long)bindHistory.value.mtime).Month + "/" + TimeHelper.GetTime((long)bindHistory.value.mtime).Day;
                this.mSprLine.gameObject.SetActive(true);
            }
            else
            {
                this.mLblMessage.text = string.Empty;
                this.mLblTime.text = string.Empty;
                this.mSprLine.gameObject.SetActive(false);
            }
            // Even indices hide the back sprite and odd ones show it, which gives alternating
            // stripes.
            if (bindHistory.index % 2 == 0)
            {
                this.mSprBack.gameObject.SetActive(false);
            }
            else
            {
                this.mSprBack.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// A code has the form key_key_args. The first two underscore parts form the language key, and
    /// the remaining parts, joined back with underscores, are a '#'-separated argument list. For
    /// example, "5_3_Ann#Ben" looks up "5_3" and formats it with two colored arguments. A code with
    /// fewer than three parts is looked up whole.
    /// </summary>
    private string PrintMsg(string code)
    {
        string[] array = code.Split(new char[]
        {
            '_'
        });
        if (array.Length >= 3)
        {
            if (array[0] == "12" && array[1] == "71")
            {
                string text = XmlModel.GetLanguage("12_71");
                string joined = string.Empty;
                // Joining parts 2 to n back together keeps arguments that contained '_' intact.
                // For example, the parts ["12","71","a","b#c"] give "a_b#c".
                for (int i = 2; i < array.Length; i++)
                {
                    if (i == 2)
                    {
                        joined += array[i];
                    }
                    else
                    {
                        joined = joined + "_" + array[i];
                    }
                }
                string[] args = joined.Split(new char[]
                {
                    '#'
                });
                string colored = string.Empty;
                // The first argument is colored as it is. The pieces are separated with '|' so
                // that the later Split can rebuild the format-argument array.
                colored = colored + "[e7c72f]" + args[0] + "[-]|";
                // If the second argument contains any non-digit, every argument from index 1 on is
                // colored and passed through as text.
                MatchCollection matchCollection = Regex.Matches(args[1], "\\D");
                if (matchCollection.Count > 0)
                {
                    for (int j = 1; j < args.Length; j++)
                    {
                        if (j == 1)
                        {
                            colored = colored + "[e7c72f]" + args[j] + "[-]";
                        }
                        else
                        {
                            colored = colored + "|[e7c72f]" + args[j] + "[-]";
                        }
                    }
                    return string.Format(text, colored.Split(new char[]
                    {
                        '|'
                    }));
                }
                // Otherwise the second argument goes through int.Parse, which throws on text it
                // cannot read as an int. Values above 19000100 are replaced by the tech name
                // looked up with the difference as suffix, so 19000105 becomes "family_techName5";
                // any other value shows None.
                if (int.Parse(args[1]) > 19000100)
                {
                    colored = colored + "[e7c72f]" + XmlModel.GetLanguage("family_techName" + (int.Parse(args[1]) - 19000100)) + "[-]|";
                }
                else
                {
                    colored += "[e7c72f]None[-]|";
                }
                for (int k = 2; k < args.Length; k++)
                {
                    if (k == 2)
                    {
                        colored = colored + "[e7c72f]" + args[k] + "[-]";
                    }
                    else
                    {
                        colored = colored + "|[e7c72f]" + args[k] + "[-]";
                    }
                }
                return string.Format(text, colored.Split(new char[]
                {
                    '|'
                }));
            }
            else
            {
                string language = XmlModel.GetLanguage(array[0] + "_" + array[1]);
                // When the lookup returns an empty string, the raw code is shown instead.
                if (language == string.Empty)
                {
                    return code;
                }
                string joined = string.Empty;
                for (int l = 2; l < array.Length; l++)
                {
                    if (l == 2)
                    {
                        joined += array[l];
                    }
                    else
                    {
                        joined = joined + "_" + array[l];
                    }
                }
                string[] args = joined.Split(new char[]
                {
                    '#'
                });
                string colored = string.Empty;
                for (int m = 0; m < args.Length; m++)
                {
                    if (m == 0)
                    {
                        colored = colored + "[e7c72f]" + args[m] + "[-]";
                    }
                    else
                    {
                        colored = colored + "#[e7c72f]" + args[m] + "[-]";
                    }
                }
                return string.Format(language, colored.Split(new char[]
                {
                    '#'
                }));
            }
        }
        else
        {
            string language2 = XmlModel.GetLanguage(code);
            if (language2 == string.Empty)
            {
                return code;
            }
            return language2;
        }
    }
}
