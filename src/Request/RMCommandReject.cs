/*
 * Request message tagged with the reject-command code that carries no data beyond the response
 * manager.
 */
using RenveBex.Notice;
using MagicLibrary;

namespace RenveBex.Request {
  class RMCommandReject : RequestMessage {
    public RMCommandReject(MessageManager<NoticeMessage> response_manager)
      : base(response_manager) {
      Request = RequestCode.CommandReject;
    }
  }
}
