namespace SolralinAdapter.Core;

/// <summary>
/// Two values kept together, e.g. a key and the value it belongs to.
/// </summary>
public record Pair<TKey, TValue>(TKey Key, TValue Value);
