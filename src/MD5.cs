using System.Text;

/// <summary>
/// MD5 digest as lowercase hex, of the UTF-8 bytes of a string (the register token).
/// </summary>
public class MD5
{
    public static string Sum(string input)
    {
        byte[] hash = System.Security.Cryptography.MD5.HashData(Encoding.UTF8.GetBytes(input ?? string.Empty));
        return System.Convert.ToHexStringLower(hash);
    }
}
