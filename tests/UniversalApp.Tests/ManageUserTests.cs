/*
 * Checks the profile page on a fresh database: it starts empty, and a save survives a second
 * render, which reads the stored row.
 */
using Bunit;
using UniversalApp.Pages;

namespace UniversalApp.Tests;

public class ManageUserTests : DatabaseTest
{
    [Fact]
    public void FirstRunShowsAnEmptyProfileAndSaveKeepsTheChanges()
    {
        var cut = Render<ManageUser>();
        // A missing value attribute counts as empty.
        Assert.Equal("", cut.Find("input[name='fname']").GetAttribute("value") ?? "");

        cut.Find("input[name='fname']").Change("Ann");
        cut.Find("input[name='email']").Change("ann@example.com");
        cut.Find("input[name='phone']").Change("64211234567");
        Click(cut, "Save changes");

        var again = Render<ManageUser>();
        Assert.Equal("Ann", again.Find("input[name='fname']").GetAttribute("value"));
        Assert.Equal("ann@example.com", again.Find("input[name='email']").GetAttribute("value"));
        Assert.Equal("64211234567", again.Find("input[name='phone']").GetAttribute("value"));
    }
}
