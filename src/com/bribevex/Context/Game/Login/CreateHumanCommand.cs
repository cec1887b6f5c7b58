/*
 * Create-character command with an injected template id and name. It returns on a null or empty
 * name; otherwise it measures the name's length with and without spaces.
 */
namespace com.bribevex.Context.Game.Login
{
    public class CreateHumanCommand : LoginBaseCommand
    {
        [Inject]
        public int TemplateId { get; set; }

        [Inject]
        public string Name { get; set; }
        
        public override void Execute()
        {
            if (string.IsNullOrEmpty(Name))
            {
                return;
            }
            
            int length = Name.Replace(" ", "").Length;
            int realLength = Name.Length;
        }
    }
}
