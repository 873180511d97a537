/*
 * Holds string settings for a cloud service: a base ServiceUrl plus one string for each project,
 * part, file and user login operation. All are plain settable properties with no defaults or
 * checks, so any unset value stays null.
 */
namespace Aura.Monolith.Domain.Configurations
{
    public class CloudServiceSetttings
    {
        public string ServiceUrl { get; set; }
        public string ProjectLists { get; set; }
        public string ProjectDetail { get; set; } 
        public string ProjectUpload { get; set; } 
        public string ProjectDelete { get; set; } 
        public string PartUpload { get; set; } 
        public string ProjectFileUpload { get; set; } 
        public string PartDownload { get; set; } 
        public string ProjectFileDownload { get; set; }
        public string UserLogin { get; set; }
        public string UserLogout { get; set; }
        public string UserSignup { get; set; }
        public string GoogleThirdLogin { get; set; }
    }
}
