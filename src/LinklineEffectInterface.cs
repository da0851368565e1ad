/*
 * Declares an effect that takes a source and target CSprite, and can clear them.
 */
using RENLABEX.Game;

public interface LinklineEffectInterface
{
    void SetTarget(CSprite fromSprite, CSprite toSprite);
    void ClearTarget();
}
