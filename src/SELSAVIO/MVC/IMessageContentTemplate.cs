/*
 * Contract for templates that render a message summary record.
 */
namespace SELSAVIO.MVC
{
    using GKClient;

    public interface IMessageContentTemplate
    {
        void Show(MessageSummaryVO message);
    }


}
