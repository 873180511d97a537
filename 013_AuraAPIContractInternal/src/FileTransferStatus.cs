/*
 * Two-valued outcome of a file transfer: failed or succeeded.
 */
namespace Aura.API.Contract.Internal
{
   public enum FileTransferStatus
   {
      FAIL,
      SUCCESS
   }
}
