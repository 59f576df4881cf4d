/// <summary>
/// Start forward transition listener.
/// </summary>

public delegate void OnStartedShowing();

/// <summary>
/// Start backward transition listener.
/// </summary>

public delegate void OnStartedHiding();

/// <summary>
/// Finish forward transition listener
/// </summary>

public delegate void OnFinishedShowing();

/// <summary>
/// Finish backward transition listener.
/// </summary>

public delegate void OnFinishedHiding();
