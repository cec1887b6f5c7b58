namespace com.bribevex.SDK
{
    /// <summary>
    /// Per-role part of the save record.
    /// </summary>
    public class RoleRecord
    {
        /// <summary>
        /// Set once the player has answered the beginner guide's first question.
        /// </summary>
        public bool BeginnerGuidFirstAnswer;
    }
}
