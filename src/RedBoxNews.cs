/// <summary>The "+N" popup over a reward zone; it behaves as a common tip.</summary>
public class RedBoxNews : commonTips
{
}
