/*
 * Holds shared color presets in two forms: NGUI markup tags that wrap label text, and Unity Color
 * values. Quality levels index two parallel tables, QulityStr for tags and QulityColor for colors,
 * so both use one numbering. FormatText wraps text in a tag and closes it with NGUI's [-].
 * HslToRgb builds a Color from hue, saturation and lightness.
 */
using System;
using UnityEngine;

public class ColorConfig
{
	//PRESET
	public const string BlackString = "[000000]";  
	public const string WhiteString = "[ffffff]";
	public const string GrayString = "[666666]";
	public const string MiniumString = "[823c14]";
	public const string OrangeString = "[ff6600]"; 
	public const string GreenString = "[00ff00]";
	public const string PurpleString = "[ff00ff]";
	public const string BlueString = "[0088ff]";
	public const string RedString = "[ff0000]";
	public const string YellowString = "[ffff00]";
	public const string GoldString = "[fbd860]";
	public static Color Minium = new Color (0.509f, 0.235f, 0.078f);
	public static Color DarkGreen = new Color (0.274f, 0.568f, 0.372f);
	public static Color Purple = new Color (1f, 0x0 / 255f, 1f);
	public static Color Gray = new Color (0.4f, 0.4f, 0.4f);
	public static Color Red = new Color (1f, 0.157f, 0.157f);
	public static Color Green = new Color (0f, 1f, 0);
	public static Color Orange = new Color (1f, 0.4f, 0f);
	/// <summary>
	/// Three entries, so only indexes 0 to 2 are valid.
	/// </summary>
	public static string[] Star = {
		BlueString,
		PurpleString,
		OrangeString
	};
	/// <summary>
	/// Eight entries indexed by quality 0 to 7; entries 0 and 1 are both white, so the two lowest
	/// qualities show the same tag.
	/// </summary>
	public static string[] QulityStr = {
		WhiteString,
		WhiteString,
		GreenString,
		BlueString,
		PurpleString,
		OrangeString,
		YellowString,
		RedString
	};
	/// <summary>
	/// Parallel to QulityStr with the same eight quality indexes, though entry 0 here is black
	/// where QulityStr uses white.
	/// </summary>
	public static Color[] QulityColor = {
	    new Color (0, 0, 0),
        new Color (1f, 1f, 1f),
        new Color (0f, 255f / 255f, 0f),
        new Color (0f, 0.53f, 1f),
        new Color (1f, 0f, 1f),
        new Color (1f, 0.4f, 0f),
        new Color (1f, 1f, 0f),
        new Color (1f, 0f, 0f)
	};

	public static string FormatText (string text, string color)
	{
		// A null or empty color returns the text unchanged, so no unmatched [-] is added.
		if (color == null || color == String.Empty)
			return text;
		// [-] closes the tag, so FormatText("Win", RedString) yields the red tag, then Win, then
		// [-].
		return color + text + "[-]";
	}

	public static string GetColorStr (int quality)
	{
		// There is no bounds check, so a quality outside 0 to 7 throws IndexOutOfRangeException.
		return QulityStr [quality];
	}

    /// <summary>
    /// 色相（H）、饱和度（S）、明度（L）
    /// </summary>
    /// <param name="h">色相(0-360)</param>
    /// <param name="s">饱和度（0-1）</param>
    /// <param name="l">明度（0-1）</param>
    public static Color HslToRgb(double h, double s, double l)
    {
        double R = 0, G = 0, B = 0;
        double temp1 = 0;
        double temp = 0, tempR = 0, tempG = 0, tempB = 0;
        // Any hue above 1 is taken as degrees and scaled to a fraction of a turn, and hues from 0
        // to 1 are used as they are; a hue of exactly 1 is therefore read as a whole turn.
        if (h > 1)
        {
            h /= 360;  
        }
        //饱和度等于0的情况（灰度） 　　
        if (s == 0)
        { 
            // Zero saturation means gray: all three channels equal the lightness.
            R = l;G = l; B = l;
            return new Color((float)R, (float)G, (float)B);
        } 
        else
        { 
            // temp is the highest value a channel can reach; for l 0.25 and s 0.5 it is 0.25 * 1.5
            // = 0.375.
            if (l<0.5) 
            { 
            temp = l * (1 + s); 
            } 
            if (l>=0.5) 
            { 
            temp = (l + s) - (l * s); 
            } 
        }

        // temp1 is the lowest value, mirrored around l: with the numbers above it is 0.5 - 0.375 =
        // 0.125.
        temp1 = (2 * l) - temp;
        // Red reads the hue 0.33 of a turn ahead of green and blue reads it 0.33 behind.
        tempR = h + (0.33);
        tempG = h ;
        tempB = h - (0.33);

        // One step of wrapping brings each shifted hue back into 0 to 1, which is enough while h
        // itself lies within one turn.
        if (tempR < 0)
        {
            tempR++;
        }
        if (tempR > 1)
        {
            tempR--;
        }
        if (tempG < 0)
        {
            tempG++;
        }
        if (tempG > 1)
        {
            tempG--;
        }   
        if (tempB < 0)
        {
            tempB++;
        }
        if (tempB > 1)
        {
            tempB--;
        }

        // Each channel rises from temp1 to temp below 1/6, holds temp until 1/2, falls until 2/3,
        // then stays at temp1. For example, h 0, s 1, l 0.5 gives R 1, G 0, B 0.
        if ((6 *tempR) < 1)
        {
            R = temp1 + ((temp - temp1) * 6 * tempR);
        }
        else if ((2 *tempR) < 1)
        {
             R = temp;
        }
        else if (3 * tempR < 2)
        { 
            R = temp1 + ((temp - temp1) * (2.0 / 3 - tempR) * 6); 
        } 
        else 
        { 
            R = temp1; 
        }


        if ((6 * tempG) < 1)
        {
            G = temp1 + ((temp - temp1) * 6 * tempG); 
        }
        else if ((2 * tempG) < 1)
        { 
            G = temp; 
        } 
        else if ((3 * tempG) < 2)
        { 
            G = temp1 + ((temp - temp1) * (2.0 / 3 - tempG) * 6);
        } 
        else 
        { 
            G = temp1;
        }
        if ((6 * tempB) < 1)
        { 
            B = temp1 + ((temp - temp1) * 6 * tempB); 
        } 
        else if ((2 * tempB) < 1)
        { 
            B = temp;
        } 
        else if ((3 * tempB) < 2)
        {
            B = temp1 + ((temp - temp1) * (2.0 / 3 - tempB) * 6);
        } 
        else 
        {
            B = temp1; 
        }
        // Example: h 120, s 1, l 0.5 gives temp 1 and temp1 0, so G is 1, while R and B each come
        // out near 0.02 because the offset is 0.33.
        return new Color((float)R, (float)G, (float)B);
      }
}
