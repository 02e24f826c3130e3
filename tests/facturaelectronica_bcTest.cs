/*
 * Builds a fresh temporary SQLite database from FacturaElectronica.sql holding two facturas that
 * share EmpresaId and FEFechaAlta but differ in FECabId (7 and 8). It then checks that
 * ScanKeyStart0173 loads only the row whose key is set on the component. It also checks that
 * ScanKeyNext0173 ends the scan once that single row has been read.
 */
using System;
using System.IO;
using System.Reflection;
using GeneXus.Programs;
using Microsoft.Data.Sqlite;
using Xunit;

public class facturaelectronica_bcTest {
   /// <summary>
   /// Each call writes a new temp file, so the tests never see each other's rows.
   /// </summary>
   static facturaelectronica_bc Open( long fecabid )
   {
      string file = Path.GetTempFileName( ) ;
      using ( SqliteConnection connection = new SqliteConnection( "Data Source=" + file) )
      {
         connection.Open( ) ;
         SqliteCommand command = connection.CreateCommand( ) ;
         command.CommandText = File.ReadAllText( Path.Combine( AppContext.BaseDirectory, "FacturaElectronica.sql")) +
            "INSERT INTO FacturaElectronica (EmpresaId, FEFechaAlta, FECabId, FEEMIRznSoc, FETOTMntTotal, FEIDDocFchEmis," +
            " FECabAptaResumen) VALUES (1, '2026-12-01 00:00:00', 7, 'ACME S.A.', 1220.50, '2026-11-30 10:15:00', 1)," +
            " (1, '2026-12-01 00:00:00', 8, 'Otra', 5, '2026-12-01 09:00:00', 0)" ;
         command.ExecuteNonQuery( ) ;
      }
      // With pooling off, every connection the provider closes really releases the temp file.
      facturaelectronica_bc bc = new facturaelectronica_bc( "Data Source=" + file + ";Pooling=False") ;
      bc.A1EmpresaId = 1 ;
      bc.A2FEFechaAlta = new DateTime( 2026, 12, 1) ;
      bc.A3FECabId = fecabid ;
      bc.ScanKeyStart0173( ) ;
      return bc ;
   }

   [Fact]
   public void ScanKeyStartLoadsTheFacturaOfItsKey( )
   {
      facturaelectronica_bc bc = Open( 7) ;
      Assert.Equal( 1, bc.RcdFound73) ;
      Assert.Equal( "ACME S.A.", bc.A15FEEMIRznSoc) ;
      Assert.Equal( 1220.50m, bc.A48FETOTMntTotal) ;
      Assert.Equal( new DateTime( 2026, 11, 30, 10, 15, 0), bc.A7FEIDDocFchEmis) ;
      Assert.True( bc.A224FECabAptaResumen) ;
      Assert.False( bc.n15FEEMIRznSoc) ;
      // FERECRznSocRecep is left out of the INSERT, so its null flag is expected to be set.
      Assert.True( bc.n28FERECRznSocRecep) ;
      // No row has FECabId 9, so the second scan is expected to find nothing.
      bc.A3FECabId = 9 ;
      bc.ScanKeyStart0173( ) ;
      Assert.Equal( 0, bc.RcdFound73) ;
   }

   [Fact]
   public void ScanKeyNextEndsAfterTheOnlyRowOfTheKey( )
   {
      facturaelectronica_bc bc = Open( 8) ;
      Assert.Equal( "Otra", bc.A15FEEMIRznSoc) ;
      // ScanKeyNext0173 is not public, so the test calls it through reflection; key 8 has one row,
      // so the next read reaches the end.
      typeof( facturaelectronica_bc).GetMethod( "ScanKeyNext0173", BindingFlags.NonPublic | BindingFlags.Instance).Invoke( bc, null) ;
      Assert.Equal( 0, bc.RcdFound73) ;
   }
}
