/*
 * Request message tagged with the decide-command code, carrying an image ID and handing its notice
 * response manager to the base constructor.
 */
using RenveBex.Notice;
using MagicLibrary;

namespace RenveBex.Request {
  class RMCommandDecide : RequestMessage {
    public uint ImageID { get; private set; }
    public RMCommandDecide(MessageManager<NoticeMessage> response_manager, uint image_id)
      : base(response_manager) {
      Request = RequestCode.CommandDecide;
      ImageID = image_id;
    }
  }
}
