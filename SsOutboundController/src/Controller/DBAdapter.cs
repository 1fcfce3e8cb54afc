/*
 * Keeps survey samples in a local SQLite file so an unfinished survey can be restored later. One
 * instance, created on the first read of Instance, builds the connection string. When the file is
 * absent, it also creates the file and the Sample table. SaveSampleMark inserts one row per
 * sample, HasSampleToRestore and RestoreSurvey read the table back, and CleanDB empties it. Every
 * query opens and disposes its own connection, so no connection is held between calls. Errors are
 * written to the log and turned into default results (false, an empty or partial list, or -1)
 * instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using SsOutboundController.Model;
using SsOutboundController.Properties;

namespace SsOutboundController.Controller
{
    public class DBAdapter
    {
        private static DBAdapter _instance;
        /// <summary>
        /// Resolved against the process working directory while the instance is built, so the file
        /// location depends on the directory that is current at the first read of Instance.
        /// </summary>
        private readonly string PATH = Path.Combine(Environment.CurrentDirectory, Resources.RESTORE_FILE);
        private static Garlevik.Log _log;
        /// <summary>
        /// SQLite does not enforce the VARCHAR length or the declared type names. The id column is
        /// filled by AUTOINCREMENT and is only used here for counting.
        /// </summary>
        private readonly string CREATE_TABLE = "CREATE TABLE IF NOT EXISTS "
                                               + "Sample(id INTEGER PRIMARY KEY AUTOINCREMENT, dtSample VARCHAR(10) NOT NULL, "
                                               + "sampleType INTEGER NOT NULL, latitude DOUBLE NOT NULL, longitude DOUBLE NOT NULL, "
                                               + "altitude DOUBLE NOT NULL,  gpslvl INTEGER NOT NULL, rssi DOUBLE NOT NULL);";

        private string _connString = string.Empty;
        private DBAdapter()
        {
            // FailIfMissing makes opening a connection throw when the file does not exist, which
            // is why the constructor creates the file before any query opens it.
            var builder = new SQLiteConnectionStringBuilder
            {
                DataSource = PATH,
                FailIfMissing = true,
                Version = 3
            };
            _connString = builder.ConnectionString;
            // The table is only created together with a new file; an existing file is used as it
            // is, without running CREATE_TABLE.
            if (!File.Exists(PATH))
            {
                SQLiteConnection.CreateFile(PATH);
                CreateTable();
            }
            _log = new Garlevik.Log();
        }

        public static DBAdapter Instance
        {
            get
            {
                // Created on the first read; every later read returns the same object.
                if (_instance == null)
                {
                    _instance = new DBAdapter();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Counts the rows of Sample and reports whether at least one exists, so 3 rows give true
        /// and 0 rows give false. When the query throws, for example because the table is absent,
        /// the message is logged and false is returned.
        /// </summary>
        public bool HasSampleToRestore()
        {
            bool hasRecord = false;
            try
            {
                const string query = "Select count(id) from Sample;";
                using (SQLiteConnection con = new SQLiteConnection(_connString))
                {     
                    using (SQLiteCommand command = new SQLiteCommand(query, con))
                    {
                        con.Open();
                        using (SQLiteDataReader reader = command.ExecuteReader(System.Data.CommandBehavior.CloseConnection))
                        {
                            // COUNT yields exactly one row, so this loop body runs once.
                            while (reader.Read())
                            {
                                hasRecord = reader.GetInt32(0) > 0;
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                _log.WriteLog(exception.Message);
            }
            return hasRecord;
        }

        /// <summary>
        /// Save a sample mark in the Database, the sample will be used in the
        /// next survey in case the last one does not finish either crash.
        /// </summary>
        /// <param name="sample">The sample mark to be stored</param>
        /// <returns>The number of affected rows, -1 on failure</returns>
        public int SaveSampleMark(SampleMark sample)
        {
            // SQLite matches column names without regard to case, so Latitude and RSSI here
            // address the latitude and rssi columns of the table.
            const string query = "INSERT INTO Sample (dtSample, sampleType, Latitude, Longitude, Altitude, gpslvl, RSSI) "
                                 + "values (@dtSample, @sampleType, @lat, @lon, @alt, @gpslvl, @rssi);";
            var parameters = new List<SQLiteParameter>();
            parameters.Add(new SQLiteParameter("@dtSample", sample.Timestamp));
            // The enum is stored as its integer value; RestoreSurvey casts it back when reading.
            parameters.Add(new SQLiteParameter("@sampleType", (int)sample.Sampletype));
            parameters.Add(new SQLiteParameter("@lat", sample.Latitude));
            parameters.Add(new SQLiteParameter("@lon", sample.Longitude));
            parameters.Add(new SQLiteParameter("@alt", sample.Altitude));
            parameters.Add(new SQLiteParameter("@gpslvl", sample.LevelOfConfidence));
            parameters.Add(new SQLiteParameter("@rssi", sample.Rssi));
            // No transaction is opened, so the row is committed by SQLite as soon as the statement
            // finishes on its own connection.
            return ExecuteQuery(query, parameters);
        }

        /// <summary>
        /// Restore the sample stored in the database in case the survey was not
        /// concluded
        /// </summary>
        /// <returns>A list of SampleMark</returns>
        public List<SampleMark> RestoreSurvey()
        {
            // Rows read before a failure stay in this list, so an error part-way returns a partial
            // list and an error before the first row returns an empty one.
            var samples = new List<SampleMark>();
            try
            {
                const string query = "SELECT dtSample, sampleType, Latitude, Longitude, Altitude, gpslvl, RSSI from Sample;";
                using (SQLiteConnection con = new SQLiteConnection(_connString))
                {
                 
                    using (SQLiteCommand command = new SQLiteCommand(query, con))
                    {
                        con.Open();
                        using (SQLiteDataReader reader = command.ExecuteReader(System.Data.CommandBehavior.CloseConnection))
                        {

                            while (reader.Read())
                            {
                                var sample = new SampleMark();
                                sample.Timestamp = reader.GetString(0);
                                // The stored integer is narrowed to byte before the enum cast,
                                // reversing the integer cast made in SaveSampleMark.
                                sample.Sampletype = (SampleType)(byte)reader.GetInt32(1);
                                sample.Latitude = reader.GetDouble(2);
                                sample.Longitude = reader.GetDouble(3);
                                sample.Altitude = reader.GetDouble(4);
                                sample.LevelOfConfidence = reader.GetInt32(5);
                                sample.Rssi = reader.GetDouble(6);
                                samples.Add(sample);
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                _log.WriteLog(exception.Message);
            }
            return samples;
        }

        /// <summary>
        /// Clean up the DB by deleting all Sample records.
        /// </summary>
        public void CleanDB()
        {
            const string query = "DELETE from Sample;";
            // The affected-row count is discarded, so a failed delete only shows in the log;
            // DELETE does not reset the AUTOINCREMENT counter, so new ids keep growing.
            ExecuteQuery(query);
        }


        #region PrivateMethods
        /// <summary>
        /// Create the Sample table if it does not exist yet
        /// </summary>
        private void CreateTable()
        {
            ExecuteQuery(CREATE_TABLE);
        }

        /// <summary>
        /// Execute the passing query in the SQL Context
        /// </summary>
        /// <param name="query">The query string to be executed</param>
        private int ExecuteQuery(string query)
        {
            return ExecuteQuery(query, null);
        }

        /// <summary>
        /// Runs a statement that returns no rows on a fresh connection and returns the count from
        /// ExecuteNonQuery, or -1 when opening, binding or executing throws, after logging the
        /// message. A null or empty parameter list runs the query without bindings, as CreateTable
        /// and CleanDB do.
        /// </summary>
        private int ExecuteQuery(string query, List<SQLiteParameter> parameters)
        {
            int res = -1;
            try
            {
                using (SQLiteConnection con = new SQLiteConnection(_connString))
                {
                    using (SQLiteCommand command = new SQLiteCommand(query, con))
                    {
                        con.Open();
                        if (parameters != null && parameters.Count > 0)
                        {
                            
                            foreach (SQLiteParameter parameter in parameters)
                            {
                                command.Parameters.Add(parameter);
                            }
                        }
                        res = command.ExecuteNonQuery();
                    }
                }
               
            }
            catch (Exception exception)
            {
                _log.WriteLog(exception.Message);
            }
            return res;
        }
        #endregion
    }
}
