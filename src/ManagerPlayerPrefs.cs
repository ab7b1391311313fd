/*
 * Wraps PlayerPrefs so bools are stored as 1 or 0, and its setters save to disk at once.
 */
using UnityEngine;

public class ManagerPlayerPrefs : MonoBehaviour 
{
    public static void SetBool(string s, bool v)
    {
        if (v == true)
        {
            PlayerPrefs.SetInt(s, 1);
        }
        else
        {
            PlayerPrefs.SetInt(s, 0);
        }

        // Saving right away writes the value now instead of leaving it for a later save.
        PlayerPrefs.Save();
    }

    public static bool GetBool(string s)
    {
        // A missing key reads as 0, so this overload returns false when nothing was stored.
        int v = PlayerPrefs.GetInt(s);
		
        // Any value of 1 or more counts as true; 0 and negative values count as false.
        if (v >= 1)
        {
            return true;
        }
        
        return false;
    }

    public static bool GetBool(string s, bool defaultValue)
    {
        // HasKey lets a missing key return the caller's default instead of false.
        if (PlayerPrefs.HasKey(s))
        {
            int v = PlayerPrefs.GetInt(s);

            if (v >= 1)
            {
                return true;
            }

            return false;
        }
        else
        {
            return defaultValue;
        }
    }

    public static int GetInt(string s, int defaultValue)
    {
        return PlayerPrefs.GetInt(s, defaultValue);
    }

    public static void SetInt(string s, int val)
    {
        PlayerPrefs.SetInt(s, val);
        PlayerPrefs.Save();
    }	
}
