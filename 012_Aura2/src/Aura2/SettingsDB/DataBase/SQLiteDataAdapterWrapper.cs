using System.Data;
using System.Data.SQLite;
using System.Diagnostics.CodeAnalysis;

namespace Aura2.SettingsDB.DataBase;

/// <summary>
/// Класс-обертка для <see cref="SQLiteDataAdapter"/>.
/// </summary>
[ExcludeFromCodeCoverage]
public class SQLiteDataAdapterWrapper : ISQLiteDataAdapterWrapper
{
    private SQLiteDataAdapter? _adapter;

    /// <summary>
    /// Событие, сигнализирующее о ошибке конкурентного доступа при обновлении блокируемой сущности.
    /// </summary>
    private event EventHandler<Exception>? DBUpdateFail;

    /// <summary>
    /// Конструктор класса <see cref="SQLiteDataAdapterWrapper"></see>.
    /// </summary>
    /// <param name="dbUpdateFail">Делегат обработки события <see cref="DBUpdateFail"/>.</param>
    public SQLiteDataAdapterWrapper(EventHandler<Exception> dbUpdateFail)
    {
        DBUpdateFail = dbUpdateFail;
    }

    /// <summary>
    /// Заполнить DataTable записями из БД, сконфигурировать обработку изменений.
    /// </summary>
    /// <param name="connectionString">Строка подключения к БД.</param>
    /// <param name="query">SQL-запрос на выборку данных.</param>
    /// <param name="dataTable">Таблица данных для заполнения.</param>
    public void Fill(string connectionString, string query, DataTable dataTable)
    {
        // Each call replaces the adapter, so Update and Dispose act on the adapter from the most
        // recent Fill.
        _adapter = new SQLiteDataAdapter(query, connectionString);

        // The commands are cloned so the adapter keeps its own copies after this builder is
        // disposed when the method returns.
        using var commandBuilder = new SQLiteCommandBuilder(_adapter);

        _adapter.DeleteCommand = (SQLiteCommand) commandBuilder.GetDeleteCommand().Clone();
        _adapter.Fill(dataTable);
        _adapter.UpdateCommand = (SQLiteCommand) commandBuilder.GetUpdateCommand().Clone();
        _adapter.InsertCommand = (SQLiteCommand) commandBuilder.GetInsertCommand().Clone();
    }

    /// <summary>
    /// Произвести преобразование изменений из DataTable в запросы на обновление в БД.
    /// </summary>
    /// <param name="dataTable">Заполненная таблица данных.</param>
    public void Update(DataTable dataTable)
    {
        try
        {
            // Fill must run first; otherwise _adapter is null and this throws.
            _adapter!.Update(dataTable);
        }
        catch (DBConcurrencyException ex)
        {
            // With no handler, the concurrency failure is swallowed and Update returns normally.
            if (DBUpdateFail is null)
                return;

            // The original exception is kept as the inner exception for the handler.
            DBUpdateFail.Invoke(this, new DBConcurrencyException(
                @"Данные были изменены другим пользователем, требуется обновление перед сохранением.", ex));

        }
    }

    /// <summary>
    /// Освободить ресурсы, выделенные для выполнения запросов обновления БД.
    /// </summary>
    public void Dispose()
    {
        // Safe to call before Fill, because a null adapter is skipped.
        _adapter?.Dispose();
    }
}
