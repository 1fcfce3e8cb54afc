/*
 * Keeps survey samples in a single-table SQLite file so that a survey can be restored later. The
 * single instance, made on first access to Instance, builds the connection string. When the file
 * does not exist yet, it also creates the file and the Sample table. SaveSampleMark writes one row
 * per sample; HasSampleToRestore, RestoreSurvey and GetMarks read rows back, and CleanDB empties
 * the table. Every call opens its own connection. Errors are logged rather than thrown, so callers
 * see false, an empty or partial list, or -1 instead.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Garlevik;
using System.Data.SQLite;
using SsInboundController.Model;
using System.IO;
using SsInboundController.Properties;

namespace SsInboundController.Controller
{
    public class DBAdapter
    {
        private static DBAdapter _instance;
        /// <summary>
        /// The parent of the current working directory, not the directory itself, joined with the
        /// restore file name from the resources. Every connection opens this one file.
        /// </summary>
        private readonly String PATH = Path.Combine(Path.GetDirectoryName(Environment.CurrentDirectory), Resources.RESTORE_FILE);
        /// <summary>
        /// Runs only when the file is new. SQLite does not enforce the VARCHAR(10) length, so
        /// timestamps are stored as given. The id column is filled by the database and never read
        /// back, while radioId carries the sample's Id.
        /// </summary>
        private readonly String CREATE_TABLE = "CREATE TABLE IF NOT EXISTS " +
                                "Sample(id INTEGER PRIMARY KEY AUTOINCREMENT, radioId INTEGER NOT NULL, dtSample VARCHAR(10) NOT NULL, " +
                                  "sampleType INTEGER NOT NULL, latitude DOUBLE NOT NULL, longitude DOUBLE NOT NULL, " +
                                  "altitude DOUBLE NOT NULL,  gpslvl INTEGER NOT NULL, rssi DOUBLE NOT NULL);";
        /// <summary>
        /// Static, yet set by the instance constructor; every method reports caught errors through
        /// it.
        /// </summary>
        private static Log _log;
        private string _connString = string.Empty;
        
        private DBAdapter()
        {
            SQLiteConnectionStringBuilder stringBuilder = new SQLiteConnectionStringBuilder();
            stringBuilder.DataSource = PATH;
            // With FailIfMissing, opening a connection throws when the file is absent instead of
            // creating an empty database, so the constructor creates the file itself first.
            stringBuilder.FailIfMissing = true;
            stringBuilder.Version = 3;
            this._connString = stringBuilder.ConnectionString;
            // Made before the table, whose failure it logs.
            _log = new Garlevik.Log();

            // The table is created only together with a new file. An existing file without the
            // Sample table is left as it is, and later queries log the error.
            if (!File.Exists(PATH))
            {
                SQLiteConnection.CreateFile(PATH);
                CreateTable();
            }
        }

        public static DBAdapter Instance
        {
            get
            {
                // The constructor runs here, on first access, so the first Instance call may
                // create the file and table on disk.
                if (_instance == null)
                {
                    _instance = new DBAdapter();
                }
                return _instance;
            }
        }
        /// <summary>
        /// Revisa si contiene o no muestras disponibles para restaurar
        /// </summary>
        /// <returns>Verdadero si encuentra muestras de lo contrario falso</returns>
        public bool HasSampleToRestore()
        {
            // Stays false when the query fails, so an unreadable file reads as nothing to restore.
            bool hasData = false;
            
            try
            {
                String queryStr = "Select count(id) from Sample;";                            
                using (SQLiteConnection conn = new SQLiteConnection(this._connString))
                {
                    using (SQLiteCommand command = new SQLiteCommand(queryStr, conn))
                    {
                        conn.Open();

                        using (SQLiteDataReader reader = command.ExecuteReader(CommandBehavior.CloseConnection))
                        {
                            while (reader.Read())
                            {
                                // count(id) returns exactly one row; any count above zero, e.g. 3,
                                // sets true.
                                if (reader.GetInt32(0) > 0)
                                {
                                    hasData = true;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _log.WriteLog(ex.Message);
            }
            return hasData;
        }

        /// <summary>
        /// Guarda la muestra de la encuesta en el archivo de restauracion
        /// </summary>
        /// <param name="sample">Muestra del proceso de levantamiento de información</param>
        /// <returns>Numero de filas afectadas</returns>
        public int SaveSampleMark(SampleMark sample)
        {
            // Values are bound by parameter name, and SQLite column names are case-insensitive, so
            // Latitude matches the latitude column. The result is ExecuteQuery's count: 1 for a
            // stored row, -1 when the insert failed and was logged.
            String query = "INSERT INTO Sample (radioId,dtSample, sampleType, Latitude, Longitude, Altitude, gpslvl, RSSI) values (@radioId,@dtSample, @sampleType, @lat, @lon, @alt, @gpslvl, @rssi);";
            List<SQLiteParameter> parameters = new List<SQLiteParameter>();
            parameters.Add(new SQLiteParameter("@radioId", (int)sample.Id));
            parameters.Add(new SQLiteParameter("@dtSample", sample.Timestamp));
            parameters.Add(new SQLiteParameter("@sampleType", (int)sample.Sampletype));
            parameters.Add(new SQLiteParameter("@lat", sample.Latitude));
            parameters.Add(new SQLiteParameter("@lon", sample.Longitude));
            parameters.Add(new SQLiteParameter("@alt", sample.Altitude));
            parameters.Add(new SQLiteParameter("@gpslvl", sample.LevelOfConfidence));
            parameters.Add(new SQLiteParameter("@rssi", sample.Rssi));
            return ExecuteQuery(query, parameters);
        }

        /// <summary>
        /// Restaura del archivo de la unica encuesta que se realizo
        /// </summary>
        /// <returns>Lista con las muestras levantadas</returns>
        public List<SampleMark> RestoreSurvey()
        {
            
            List<SampleMark> samples = new List<SampleMark>();

            try
            {
                // Reader ordinals 0 to 7 below follow this column list, so changing the SELECT
                // means changing the Get calls as well.
                String queryStr = "SELECT radioId,dtSample, sampleType, Latitude, Longitude, Altitude, gpslvl, RSSI from Sample;";
                using (SQLiteConnection conn = new SQLiteConnection(this._connString))
                {
                    using (SQLiteCommand command = new SQLiteCommand(queryStr, conn))
                    {
                        conn.Open();
                        
                        using (SQLiteDataReader reader = command.ExecuteReader(CommandBehavior.CloseConnection))
                        {
                            while (reader.Read())
                            {

                                SampleMark sampleRead = new SampleMark();
                                // Read as a signed 32-bit value and cast back to uint, mirroring
                                // the (int) cast in SaveSampleMark.
                                sampleRead.Id = (uint)reader.GetInt32(0);
                                sampleRead.Timestamp = reader.GetString(1);
                                sampleRead.Sampletype = (SampleType)reader.GetInt32(2);
                                sampleRead.Latitude = reader.GetDouble(3);
                                sampleRead.Longitude = reader.GetDouble(4);
                                sampleRead.Altitude = reader.GetDouble(5);
                                sampleRead.LevelOfConfidence = reader.GetInt32(6);
                                sampleRead.Rssi = reader.GetDouble(7);

                                samples.Add(sampleRead);
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // An exception in the middle of reading leaves the rows read so far in the list,
                // so the caller gets a partial survey rather than an empty one.
                _log.WriteLog(ex.Message);
            }
            return samples;
        }
        /// <summary>
        /// Recupera las muestras que se han levantado despues de la fecha proporcionada
        /// </summary>
        /// <param name="datetime">Marca de tiempo de las ultimas muestras salvadas</param>
        /// <returns>Registros que tienen la marca de tiempo mas reciente que la especificada en el parametro datetime</returns>
        public List<SampleMark> GetMarks(DateTime datetime)
        {
            List<SampleMark> samples = new List<SampleMark>();            

            try
            {
                // The date filter runs in memory, not in SQL. Every row is read, and its stored
                // text is parsed with Convert.ToDateTime, which uses the current culture.
                String queryStr = "SELECT radioId, dtSample, sampleType, Latitude, Longitude, Altitude, gpslvl, RSSI from Sample;";

                using (SQLiteConnection conn = new SQLiteConnection(this._connString))
                {
                    using (SQLiteCommand command = new SQLiteCommand(queryStr, conn))
                    {
                        conn.Open();

                        using (SQLiteDataReader reader = command.ExecuteReader(CommandBehavior.CloseConnection))
                        {
                            while (reader.Read())
                            {
                                DateTime timestamp = Convert.ToDateTime(reader.GetString(1));
                                // Only strictly later rows are kept: a row stamped exactly at
                                // datetime is excluded. A row whose text does not parse throws,
                                // which ends the loop and returns the matches found before it.
                                if (timestamp > datetime)
                                {
                                    SampleMark sampleRead = new SampleMark();
                                    sampleRead.Id = (uint)reader.GetInt32(0);
                                    sampleRead.Timestamp = reader.GetString(1);
                                    sampleRead.Sampletype = (SampleType)reader.GetInt32(2);
                                    sampleRead.Latitude = reader.GetDouble(3);
                                    sampleRead.Longitude = reader.GetDouble(4);
                                    sampleRead.Altitude = reader.GetDouble(5);
                                    sampleRead.LevelOfConfidence = reader.GetInt32(6);
                                    sampleRead.Rssi = reader.GetDouble(7);

                                    samples.Add(sampleRead);
                                }
                                
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                _log.WriteLog(ex.Message);
            }
            return samples;
        }       

        public void CleanDB()
        {
            // Removes every row but keeps the table, and AUTOINCREMENT numbering continues from
            // the old highest id. Failures are logged inside ExecuteQuery, not thrown.
            String clearDb = "DELETE from Sample;";
            this.ExecuteQuery(clearDb);
        }
        private void CreateTable()
        {
            this.ExecuteQuery(this.CREATE_TABLE);
        }

        private int ExecuteQuery(String query)
        {
            return this.ExecuteQuery(query, null);
        }
        /// <summary>
        /// Opens and disposes its own connection on each call. Returns the row count from
        /// ExecuteNonQuery, or -1 when any step throws; the exception is printed and logged, never
        /// passed on.
        /// </summary>
        private int ExecuteQuery(String query, List<SQLiteParameter> parameters)
        {
            int affectedRows = -1;

            try
            {
                using (SQLiteConnection conn = new SQLiteConnection(this._connString))
                {
                    using (SQLiteCommand command = new SQLiteCommand(query, conn))
                    {
                        conn.Open();

                        // A null or empty list runs the statement with no bound parameters, as
                        // CreateTable and CleanDB do.
                        if (parameters != null && parameters.Count > 0)
                        {
                            foreach (SQLiteParameter param in parameters)
                            {
                                command.Parameters.Add(param);
                            }
                        }
                        
                        affectedRows = command.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                _log.WriteLog(ex.Message);
            }
            return affectedRows;
        }
    }
}
