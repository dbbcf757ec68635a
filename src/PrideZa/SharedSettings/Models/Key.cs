/*
 * A settings Key is an ordered list of path parts plus a version, written as "A/B/C@01". Keys are
 * immutable: AppendKeyPart and AddVersion return new instances. A string converts implicitly to a
 * Key through a Sprache parser. Equality uses the full text including the version, but ordering
 * compares only the path.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Globalization;
using Sprache;

namespace PrideZa.SharedSettings.Models;

[System.Diagnostics.DebuggerStepThrough]
public class Key : IComparable<Key>
{
    public ImmutableList<string> KeyParts
    {
        get => this.keyParts;
    }

    public int Version
    {
        get => this.version;
    }

    /// <summary>
    /// If value is in format "A/B/C@01" part "A/B/C" is a key and "01" is current version of it.
    /// </summary>
    private readonly ImmutableList<string> keyParts = ImmutableList<string>.Empty;

    private readonly int version = 1;

    /// <summary>
    /// The public constructor copies any sequence into an immutable list; the version defaults to
    /// 1.
    /// </summary>
    public Key(IEnumerable<string> keyParts, int version = 1)
    {
        this.keyParts = keyParts.ToImmutableList();
        this.version = version;
    }

    private Key(ImmutableList<string> keyParts, int version)
    {
        this.keyParts = keyParts;
        this.version = version;
    }

    /// <summary>
    /// It create new key instance
    /// </summary>
    /// <param name="keyPart">key that is appended to actual key</param>
    /// <returns>new key instance</returns>
    public Key AppendKeyPart(params string[] keyPart)
    {
        // ImmutableList.AddRange returns a new list, so the current Key keeps its parts. For
        // example, "A@01" plus "B" gives "A/B@01".
        return new Key(this.keyParts.AddRange(keyPart), this.version);
    }

    public Key AddVersion(int version)
    {
        return new Key(this.keyParts, version);
    }

    /// <summary>
    /// Text the grammar rejects makes Sprache's Parse throw. For example, "A/B@3" gives parts A and
    /// B with version 3.
    /// </summary>
    public static implicit operator Key(string key)
    {
        return KeyParser.Parse(key);
    }

    public override string ToString()
    {
        // The version is padded to two digits in the invariant culture: parts [A, B] with version
        // 1 give "A/B@01", and version 123 gives "A/B@123".
        return string.Join("/", this.keyParts) + "@" + this.version.ToString("D2", CultureInfo.InvariantCulture);
    }

    public int CompareTo(Key? other)
    {
        if (other == null)
        {
            return 1;
        }

        // The version is ignored, so "A/B@01" and "A/B@02" compare as 0. Sorted collections of
        // Keys therefore treat them as the same key.
        return string.CompareOrdinal(string.Join("/", this.keyParts), string.Join("/", other.keyParts));
    }

    public override bool Equals(object? obj)
    {
        if (obj == null || this.GetType() != obj.GetType())
        {
            return false;
        }

        // Unlike CompareTo, this compares the text including the version, so the same two keys are
        // unequal here.
        return ToString().Equals(obj.ToString(), StringComparison.Ordinal);
    }

    public override int GetHashCode()
    {
        // Hashing the same text that Equals compares keeps Equals and GetHashCode consistent.
        return ToString().GetHashCode();
    }

    /// <summary>
    /// Key part checker
    /// </summary>
    /// <seealso cref="https://regex101.com/r/3qxWQ2/1"/>
    private static readonly Parser<string> KeyPartParser =
      from chars in Parse.LetterOrDigit.Or(Parse.Char('-')).Or(Parse.Char('_')).AtLeastOnce().Text()
      select chars;

    /// <summary>
    /// Parse.Number reads one or more digits, so "01" becomes 1.
    /// </summary>
    private static readonly Parser<int> VersionParser = Parse.Number.Select(int.Parse);

    private static readonly Parser<Key> KeyParser =
      from keyParts in KeyPartParser.DelimitedBy(Parse.Token(Parse.Char('/')))
      from at in Parse.Char('@')
      from version in VersionParser
      select new Key(keyParts, version);
}

[System.Diagnostics.DebuggerDisplay("Key = {Key}, Type = {Type}")]
public class KeyWithType : IComparable<KeyWithType>
{
    public Key Key { get; set; }

    public Type Type { get; set; }

    public KeyWithType(Key value, Type type)
    {
        this.Key = value;
        this.Type = type;
    }

    /// <summary>
    /// Ordering depends only on Key.CompareTo; Type plays no part.
    /// </summary>
    public int CompareTo(KeyWithType other)
    {
        if (other == null)
        {
            return 1;
        }

        return Key.CompareTo(other.Key);
    }
}
