// Stand-in for the AppMetrica SDK's YandexAppMetricaConfig (not available here); src/ only names the type.
public struct YandexAppMetricaConfig
{
}
