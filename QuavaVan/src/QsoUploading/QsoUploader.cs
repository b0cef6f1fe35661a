/*
 * Queues logbook rows for upload and works through them in FIFO order from a single shared
 * instance. AddQsoToQueue tags each row for eQSL and ProcessQueue dispatches the entry at the head
 * by its service. An entry leaves the queue only after its handler returns true. Every queue
 * access is locked, but the uploads run outside the lock, so other threads can keep adding rows
 * during an upload.
 */
using QuavaVan.QsoLogging;
using System;
using System.Collections.Generic;

namespace QuavaVan.QsoUploading
{
  class QsoUploader
  {
    public enum UploadService { Eqsl, Lotw, ClubLog };

    static QsoUploader uploader;

    private class QueueEntry
    {
      public LogbookDataSet.LOGBOOKRow Row;

      public UploadService UploadService;

      public QueueEntry(LogbookDataSet.LOGBOOKRow row, UploadService uploadService)
      {
        Row = row;
        this.UploadService = uploadService;
      }
    }

    Queue<QueueEntry> queue = new Queue<QueueEntry>(100);


    private QsoUploader()
    {
    }

    /// <summary>
    /// Creates the single instance the first time it is called; later calls return that same
    /// object.
    /// </summary>
    public static QsoUploader GetUploader()
    {
      if (uploader == null) uploader = new QsoUploader();
      return uploader;
    }

    /// <summary>
    /// Add QSO to the upload queue
    /// </summary>
    /// <param name="row">QSO to add</param>
    public void AddQsoToQueue(LogbookDataSet.LOGBOOKRow row)
    {
      lock (queue)
      {
        queue.Enqueue(new QueueEntry(row, UploadService.Eqsl));
      }
    }

    private int queueCount()
    {
      lock (queue)
      {
        return queue.Count;
      }
    }

    public void ProcessQueue()
    {
      while (queueCount() > 0)
      {
        QueueEntry queueEntry;
        // Peek rather than Dequeue keeps the entry at the head until its upload reports success.
        lock (queue)
        {
          queueEntry = queue.Peek();
        }

        bool uploaded = false;
        switch (queueEntry.UploadService)
        {
          case UploadService.Eqsl:
            uploaded = uploadEqslQueueEntry(queueEntry);
            break;

          case UploadService.Lotw:
            break;

          case UploadService.ClubLog:
            break;

          default:
            throw new NotSupportedException("Service " + queueEntry.UploadService.ToString() + " not supported");
        }

        if (uploaded)
        {
          lock (queue)
          {
            queue.Dequeue();
          }
        }
      }
    }

    /// <summary>
    /// Returns true unless it throws. A row whose COL_EQSL_QSL_SENT is anything other than "Q" is
    /// still reported as done, so it is dropped from the queue.
    /// </summary>
    private bool uploadEqslQueueEntry(QueueEntry queueEntry)
    {
      bool dequeue = true;
      LogbookDataSet.LOGBOOKRow row = queueEntry.Row;
      if (row.COL_EQSL_QSL_SENT == "Q")
      {
        DateTime qsoDateTime = row.COL_TIME_ON;
        string stationCallsign = row.COL_STATION_CALLSIGN;
        // Fallback order is station callsign, then operator, then owner callsign. Example: station
        // "" and operator "M0XYZ" select account lookup by "M0XYZ"; if all three are empty, an
        // exception is thrown.
        if (stationCallsign.Length == 0)
        {
          stationCallsign = row.COL_OPERATOR;
          if (stationCallsign.Length == 0)
          {
            stationCallsign = row.COL_OWNER_CALLSIGN;
          }
          if (stationCallsign.Length == 0)
          {
            throw new ApplicationException("No station callsign zqz");
          }
        }

        EqslAccount eqslAccount = EqslAccount.SelectAccount(row.COL_TIME_ON, stationCallsign);
      }

      return dequeue;
    }
  }
}
