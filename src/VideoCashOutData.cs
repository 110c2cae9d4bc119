/// <summary>A cash-out tier: money in cents, the videos it needs, and its goods id.</summary>
public class VideoCashOutData
{
    public int money;
    public int video;
    public int pass;
    public int goods_id;
}
