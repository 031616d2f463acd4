/// <summary>
/// The newbie guide steps, from None through seven steps to Finish.
/// </summary>
public enum GuideEnum
{
    None,
    Step1,
    Step2,
    Step3,
    Step4,
    Step5,
    Step6,
    Step7,
    Finish,
}
