using Xunit;

// Jobs 16, 18, 19 and 22: settings, language, version check, menu extras, test-scene set-up.
public class SettingsTests
{
    public SettingsTests()
    {
        Fresh.Start();
        Scenes.Install();
    }
}
