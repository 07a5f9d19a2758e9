/// <summary>
/// Delegate for callbacks that take one config object and return nothing.
/// </summary>
public delegate void ConfigUpdateHandler(YandexAppMetricaConfig config);
