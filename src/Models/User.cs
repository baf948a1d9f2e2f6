/*
 * Business profile stored by sqlite-net; UserService keeps a single row and loads the first one it
 * finds.
 */
using SQLite;

namespace UniversalApp.Models;

public class User
{
    /// <summary>
    /// Zero means the profile was never saved, so dbSaveUser inserts it; any other value makes it
    /// update.
    /// </summary>
    [PrimaryKey, AutoIncrement]
    public int UserId { get; set; }
    public string FirstName { get; set; }
    public string LastName { get; set; }
    public string BusinessName { get; set; }
    public string BusinessNumber { get; set; }
    public string LogoPath { get; set; }
    public string Email { get; set; }
    public string Currency { get; set; }
    public string BankName { get; set; }
    public string BankAccNumber { get; set; }
    public string BranchIdentifier { get; set; }
    public string Website { get; set; }
    public long Phone { get; set; }
}
