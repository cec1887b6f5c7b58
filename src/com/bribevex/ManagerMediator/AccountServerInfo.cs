namespace com.bribevex.ManagerMediator
{
    /// <summary>
    /// The player's role on one server, as kept in the account record.
    /// </summary>
    public class AccountServerInfo
    {
        public string RoleName;
        public string RoleLevel;
    }
}
