/// <summary>
/// A method with no arguments that returns a result, as <see cref="RetryHelper"/> runs it.
/// </summary>
internal delegate T ResultCallback<T>();
