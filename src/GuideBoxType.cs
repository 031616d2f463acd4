/// <summary>
/// Lists box types numbered from zero; None is the default, followed by Fire, Wood and Water.
/// </summary>
public enum GuideBoxType{
    None,
    Fire,
    Wood,
    Water,
}
