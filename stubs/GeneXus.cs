/* Stand-in for the GeneXus runtime, which no package registry serves: GXHttpHandler and IGxSilentTrn are empty,
   and DataStoreProvider runs a component's cursors on SQLite through Microsoft.Data.Sqlite, loading each row read
   into the owner's buffers of that cursor, found by name (<cursor>_A<n><Column> and <cursor>_n<n><Column>). */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using Microsoft.Data.Sqlite;

namespace GeneXus.Http {
   /// <summary>
   /// Empty in this stub, unlike the GeneXus runtime's GXHttpHandler, which is the base class
   /// carrying the HTTP handling of generated web objects.
   /// </summary>
   public class GXHttpHandler {
   }
}

namespace GeneXus.Utils {
   public interface IGxSilentTrn {
   }
}

namespace GeneXus.Data.NTier {
   public class DataStoreProvider {
      public DataStoreProvider( string connectionString ,
                                Object owner ,
                                Object[][] cursors )
      {
         this.connectionString = connectionString ;
         this.owner = owner ;
         foreach ( Object[] cursor in cursors )
         {
            this.cursors[(int)cursor[0]] = cursor ;
         }
      }

      public void execute( int cursor ,
                           Object[] parms )
      {
         if ( readers.ContainsKey( cursor) )
         {
            readers[cursor].Dispose( ) ;
         }
         SqliteConnection connection = new SqliteConnection( connectionString) ;
         connection.Open( ) ;
         SqliteCommand command = connection.CreateCommand( ) ;
         command.CommandText = (string)cursors[cursor][2] ;
         foreach ( Object parm in parms )
         {
            command.Parameters.AddWithValue( "?" + ( command.Parameters.Count + 1 ), parm) ;
         }
         readers[cursor] = command.ExecuteReader( System.Data.CommandBehavior.CloseConnection) ;
         readNext( cursor) ;
      }

      public void readNext( int cursor )
      {
         SqliteDataReader reader = readers[cursor] ;
         status[cursor] = ( ! reader.IsClosed && reader.Read( ) ) ? 0 : 101 ;
         if ( status[cursor] == 101 )
         {
            reader.Dispose( ) ;
            return ;
         }
         string prefix = cursors[cursor][1] + "_" ;
         foreach ( FieldInfo field in owner.GetType( ).GetFields( BindingFlags.NonPublic | BindingFlags.Instance) )
         {
            if ( field.Name.StartsWith( prefix) )
            {
               string name = field.Name.Substring( prefix.Length) ;
               Object value = reader[name.Substring( 1).TrimStart( "0123456789".ToCharArray( ))] ;
               Type type = field.FieldType.GetElementType( ) ;
               Array buffer = Array.CreateInstance( type, 1) ;
               if ( name[0] == 'n' )
               {
                  buffer.SetValue( value is DBNull, 0) ;
               }
               else if ( ! ( value is DBNull ) )
               {
                  buffer.SetValue( Convert.ChangeType( value, type, CultureInfo.InvariantCulture), 0) ;
               }
               field.SetValue( owner, buffer) ;
            }
         }
      }

      public int getStatus( int cursor )
      {
         return status[cursor] ;
      }

      private string connectionString ;
      private Object owner ;
      private Dictionary<int, Object[]> cursors = new Dictionary<int, Object[]>( ) ;
      private Dictionary<int, SqliteDataReader> readers = new Dictionary<int, SqliteDataReader>( ) ;
      private Dictionary<int, int> status = new Dictionary<int, int>( ) ;
   }
}
