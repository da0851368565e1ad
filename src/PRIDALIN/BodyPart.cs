using System;

namespace PRIDALIN{
/// <summary>
/// One body part entry of ChangeTexture's list, set in the inspector.
/// </summary>
[Serializable]
public class BodyPart
{
}
}
