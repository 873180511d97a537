/*
 * Job invocation outcome; Success and Fail share Accept's and Decline's values.
 */
namespace Aura.API.Contract.Internal
{
   public enum JobInvokeResult
   {
      Accept,
      Decline,
      Success = Accept,
      Fail = Decline
   }
}
