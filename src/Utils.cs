public class Utils
{
    /// <summary>Below 10000 as it is, then "x.xx万", from 100000000 "x.xx亿".</summary>
    public static string SwithToString(long num)
    {
        if (num < 10000)
            return num.ToString();
        if (num < 100000000)
            return (num / 10000f).ToString("0.00") + "万";
        return (num / 100000000f).ToString("0.00") + "亿";
    }
}
