using UniversalApp.Models;

namespace UniversalApp.Services;

public class UserService
{
    private readonly DbService dbService = new DbService();

    /// <summary>Gives an empty profile when none has this key.</summary>
    public User dbGetUser(int id)
    {
        using var db = dbService.GetConnection();
        return db.Find<User>(id) ?? new User();
    }

    /// <summary>Gives the stored profile, or an empty one before any is saved.</summary>
    public User dbLoadUser()
    {
        using var db = dbService.GetConnection();
        return db.Table<User>().FirstOrDefault() ?? new User();
    }

    /// <summary>The first save inserts the profile, which then has key 1; later saves update it.</summary>
    public void dbSaveUser(User user)
    {
        using var db = dbService.GetConnection();
        if (user.UserId == 0)
        {
            db.Insert(user);
        }
        else
        {
            db.Update(user);
        }
    }
}
