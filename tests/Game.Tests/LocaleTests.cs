/*
 * Checks Locale lookups as xUnit facts: keys with inline or passed parameters, keys set at run
 * time, gendered variants, and what unknown keys return.
 */
using Xunit;

// Job: localisation, through the texts shipped in Locale/strings.txt.
public class LocaleTests
{
	[Fact]
	public void KeysParametersGenderAndSetTexts()
	{
		Assert.Equal("Empty", Locale.Get("[EMPTY]"));
		// Both forms fill the same slot: a braced value after the key, or an argument.
		Assert.Equal("Lap record: 1:05.24", Locale.Get("[LAP_RECORD]{1:05.24}"));
		Assert.Equal("Lap record: 7", Locale.Get("[LAP_RECORD]", 7));

		Assert.False(Locale.Exists("[TEST_GREETING]"));
		Locale.Set("[TEST_GREETING]", "Hello, driver");
		Locale.Set("[TEST_GREETING_F]", "Hello, madam");
		Assert.True(Locale.Exists("[TEST_GREETING]"));
		// "F" gives the text of the key with "_F" added.
		Assert.Equal("Hello, madam", Locale.GetGendered("[TEST_GREETING]", "F"));
		Assert.Equal("Hello, driver", Locale.GetGendered("[TEST_GREETING]", "M"));
	}

	[Fact]
	public void AnUnknownKeyShowsItselfOrNothing()
	{
		Assert.Equal("[NO_SUCH_KEY]", Locale.Get("[NO_SUCH_KEY]"));
		// Passing false returns an empty string for a missing key instead of the key itself.
		Assert.Equal("", Locale.Get("[NO_SUCH_KEY]", false));
		Assert.Equal("plain words", Locale.Get("plain words"));
	}
}
