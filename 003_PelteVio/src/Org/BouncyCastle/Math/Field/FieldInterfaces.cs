/*
 * Finite field descriptions: characteristic and dimension, extension fields over a subfield, and
 * polynomial extensions defined by a minimal polynomial.
 */
using System;

namespace Org.BouncyCastle.Math.Field
{
    public interface IExtensionField : IFiniteField
    {
        IFiniteField Subfield { get; }

        int Degree { get; }
    }

    public interface IFiniteField
    {
        BigInteger Characteristic { get; }

        int Dimension { get; }
    }

    public interface IPolynomial
    {
        int Degree { get; }

        /// <summary>
        /// Lists the exponents of the nonzero terms, for example 3, 1 and 0 for x^3+x+1.
        /// </summary>
        int[] GetExponentsPresent();
    }

    public interface IPolynomialExtensionField : IExtensionField, IFiniteField
    {
        IPolynomial MinimalPolynomial { get; }
    }
}
