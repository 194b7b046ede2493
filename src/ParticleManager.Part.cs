/*
 * Particle-system references for marks shown above a character's head, one field per mark kind.
 */
using UnityEngine;

public partial class ParticleManager
{
    //キャラクターの頭の上に出すマーク
    public ParticleSystem Heart;
    public ParticleSystem Fun;
    public ParticleSystem Anger;
    public ParticleSystem ArrowUp;
    public ParticleSystem ArrowDown;
    public ParticleSystem MarkFaceSmile;
    public ParticleSystem MarkFaceAngry;
}
