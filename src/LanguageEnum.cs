/// <summary>
/// Lists two language values; CN is zero, so default(LanguageEnum) gives CN.
/// </summary>
public enum LanguageEnum {
	CN,
	En
}
