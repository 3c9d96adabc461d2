using System.ComponentModel;

namespace RagDoram
{
    /// <summary>
    /// 중단할 수 있는 BackgroundWorker
    /// .NET 10 에서는 Thread.Abort 가 지원되지 않으므로, Abort 는 취소를 요청하고
    /// 작업 루프가 CancellationPending 을 확인해 멈춘다
    /// </summary>
    public class AbortableBackgroundWorker : BackgroundWorker
    {
        public void Abort()
        {
            CancelAsync();
        }

        protected override void OnDoWork(DoWorkEventArgs e)
        {
            base.OnDoWork(e);
            // 중단된 작업은 완료 이벤트에서 취소로 보고한다
            if (CancellationPending)
                e.Cancel = true;
        }
    }
}
