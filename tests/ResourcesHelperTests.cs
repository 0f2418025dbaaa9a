/*
 * For each UI culture, checks one translated key and a null answer for an unknown key. It also
 * checks that every string key of the internal Resources class has a non-empty value. de-AT gets
 * the English text, not the German table.
 */
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using WindowsFormUpdate;
using Xunit;

public class ResourcesHelperTests
{
    [Theory]
    [InlineData("zh-CN", "取消")]
    [InlineData("da-DK", "Annuller")]
    [InlineData("de-DE", "Abbrechen")]
    [InlineData("fr-FR", "Annuler")]
    [InlineData("nl-NL", "Annuleren")]
    [InlineData("de-AT", "Cancel")]
    public void GetResourceStringAnswersFromTheTableOfTheUICulture(string culture, string cancel)
    {
        Thread.CurrentThread.CurrentUICulture = new CultureInfo(culture);
        Assert.Equal(cancel, ResourcesHelper.GetResourceString("Cancel"));
        Assert.Null(ResourcesHelper.GetResourceString("NoSuchKey"));
        // Every key that the base Resources class reads is in this culture's table too.
        PropertyInfo[] keys = typeof(ResourcesHelper).Assembly.GetType("WindowsFormUpdate.Properties.Resources")
            .GetProperties(BindingFlags.Static | BindingFlags.NonPublic).Where(p => p.PropertyType == typeof(string)).ToArray();
        // The Resources class has 23 string keys, so adding or removing a key fails here.
        Assert.Equal(23, keys.Length);
        Assert.All(keys, key => Assert.False(string.IsNullOrEmpty(ResourcesHelper.GetResourceString(key.Name)), key.Name));
    }
}
