/*
 * Base component for tower effects. Initialize stores the alignment that decides whom the effect
 * treats as friend or foe, and the layer mask used to find enemies. The one-argument overload
 * passes -1, so every layer counts as an enemy layer. PassiveAffector requires a Targetter on the
 * same object and reports that targetter's radius, plus its own colour, to anything that draws
 * tower radii through ITowerRadiusProvider.
 */
using Core.Health;
using UnityEngine;
using TowerDefense.Targetting;
using TowerDefense.Towers;
namespace TowerDefense.Affectors
{
    public abstract class Affector : MonoBehaviour
    {
        public IAlignmentProvider alignment
        {
            get;
            protected set;
        }
        public string description;
        public LayerMask enemyMask
        {
            get;
            protected set;
        }
        public virtual void Initialize(IAlignmentProvider affectorAlignment, LayerMask mask)
        {
            alignment = affectorAlignment;
            enemyMask = mask;
        }
        /// <summary>
        /// This returns null, so callers must handle a missing targetter unless a subclass
        /// overrides it.
        /// </summary>
        public virtual Targetter GetTargetter()
        {
            return null;
        }
        public virtual void Initialize(IAlignmentProvider affectorAlignment)
        {
            // The int -1 becomes a LayerMask with every bit set, which matches all layers.
            Initialize(affectorAlignment, -1);
        }
        public int waveLineID
        {
            get;
            set;
        }

        public Tower towerPtr
        {
            get;
            set;
        }
    }

    [RequireComponent(typeof(Targetter))]
    public abstract class PassiveAffector : Affector, ITowerRadiusProvider
    {
        public float effectRadius
        {
            get
            {
                // This reads the serialized towerTargetter field, so it throws if that field was
                // not assigned.
                return towerTargetter.effectRadius;
            }
        }
        public Color radiusEffectColor;
        public Color effectColor
        {
            get
            {
                return radiusEffectColor;
            }
        }

        public Targetter targetter
        {
            get
            {
                return towerTargetter;
            }
        }

        public Targetter towerTargetter;
    }
}
