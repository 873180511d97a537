/*
 * Exact fraction over BigInteger, kept reduced by the private constructor with a positive
 * denominator so that equality, comparison and hashing can work on the stored parts directly.
 * Values are made through the implicit conversion from long or the four arithmetic operators, and
 * each of them builds a new normalised instance.
 */
using System;
using System.Numerics;

internal readonly struct Rational : IComparable<Rational>, IEquatable<Rational>
{
    private readonly BigInteger _n;          // numerator (can be negative)
    private readonly BigInteger _d;          // denominator (>0, zero only in a default instance)

    // a default instance is treated as having denominator 1
    private BigInteger Denominator => !_d.IsZero ? _d : BigInteger.One;

    // normalise: sign into numerator, gcd = 1,  denom > 0
    private Rational(BigInteger n, BigInteger d)
    {
        if (d.IsZero) throw new DivideByZeroException();
        if (d.Sign < 0) { n = -n; d = -d; }

        // Dividing by the gcd reduces the fraction; e.g. 6 / -4 becomes -6 / 4 and then -3 / 2,
        // and a zero numerator always ends as 0 / 1.
        var g = BigInteger.GreatestCommonDivisor(BigInteger.Abs(n), d);
        _n = n / g;
        _d = d / g;
    }

    /* ----------  public helpers ---------- */
    public static implicit operator Rational(long value) => new(value, BigInteger.One);

    /// <summary>
    /// Cross-multiplying is valid because both denominators are positive; e.g. 1/2 against 2/3
    /// compares 3 with 4.
    /// </summary>
    public int CompareTo(Rational other)          // <0, 0, >0 like normal decimals
        => (_n * other.Denominator).CompareTo(other._n * Denominator);

    /* ----------  IEquatable  ---------- */
    public bool Equals(Rational other) => CompareTo(other) == 0;

    public override bool Equals(object? obj)
        => obj is Rational r && this == r;

    /// <summary>
    /// Since values are stored reduced, equal values share a numerator and denominator, so their
    /// hashes agree; a default instance hashes like 0 / 1.
    /// </summary>
    public override int GetHashCode() => HashCode.Combine(_n, Denominator);

    /* ----------  arithmetic operators  ---------- */
    public static Rational operator +(Rational a, Rational b)
        => new(a._n * b.Denominator + b._n * a.Denominator, a.Denominator * b.Denominator);
    public static Rational operator -(Rational a, Rational b)
        => new(a._n * b.Denominator - b._n * a.Denominator, a.Denominator * b.Denominator);
    public static Rational operator *(Rational a, Rational b)
        => new(a._n * b._n, a.Denominator * b.Denominator);
    /// <summary>
    /// Dividing by a zero value yields a zero denominator, so the constructor throws
    /// DivideByZeroException; a negative divisor has its sign moved to the numerator.
    /// </summary>
    public static Rational operator /(Rational a, Rational b)
        => new(a._n * b.Denominator, a.Denominator * b._n);

    /* ----------  comparison operators  --------- */
    public static bool operator ==(Rational a, Rational b) => a.Equals(b);
    public static bool operator !=(Rational a, Rational b) => !a.Equals(b);
    public static bool operator <(Rational a, Rational b) => a.CompareTo(b) < 0;
    public static bool operator >(Rational a, Rational b) => a.CompareTo(b) > 0;
    public static bool operator <=(Rational a, Rational b) => a.CompareTo(b) <= 0;
    public static bool operator >=(Rational a, Rational b) => a.CompareTo(b) >= 0;
}
