/*
 * The six hyperbolic functions followed by their six inverses.
 */
namespace Enums
{
    public enum HyperbolicFunctions
    {
        Sine,
        Cosine,
        Tangent,
        Cotangent,
        Secant,
        Cosecant,
        InverseSine,
        InverseCosine,
        InverseTangent,
        InverseCotangent,
        InverseSecant,
        InverseCosecant
    }
}
