/*
 * Groups a service base URL with string settings for cloud project and user-account endpoints,
 * including third-party login entries for Google and WeChat.
 */
namespace Aura.Identity.Domain.Configurations;

public class CloudServiceSetttings
{
    /// <summary>
    /// None of these properties has an initializer, so each is null until set.
    /// </summary>
    public string ServiceUrl { get; set; }
    
    public string ProjectLists { get; set; }
    
    public string ProjectDetail { get; set; }
    
    public string ProjectUpload { get; set; }
    
    public string UserLogin { get; set; }
    
    public string UpdateToken { get; set; }
    
    public string UserLogout { get; set; }
    
    public string UserSignup { get; set; }
    
    public string UserRegisterCode { get; set; }
    
    public string UserRegisterCodeCheck { get; set; }
    
    public string UserForgetPasswordCode{ get; set; }
    
    public string UserForgetPasswordCodeCheck { get; set; }
    
    public string UserForgetPasswordLogin { get; set; }

    public string GoogleThirdLogin { get; set; }

    public string WechatThirdLogin { get; set; }
}
