namespace Aura.Util;

/// <summary>
/// TypeReport of Job
/// </summary>
public enum JobType
{
    // Наба выводимых документов
    /// <summary>
    /// Запуск одного файла
    /// </summary>
    File,

    /// <summary>
    /// Набор для запуска, состоящий из одного или более файлов
    /// </summary>
    JobSet,

    /// <summary>
    /// Набор заданий, при запуске интрируемый на начало
    /// </summary>
    JobSetContinues,

    /// <summary>
    /// Набор заданий
    /// </summary>
    JobCollections
}

/// <summary>
/// Values are explicit and may be stored or sent between services; keep each number fixed.
/// </summary>
public enum PrintJobState
{
    /// <summary>
    /// Состояние не определено
    /// </summary>
    None = 0,

    /// <summary>
    /// В данный момент механизмом идет опрос принтера, передача команд, документов для печати
    /// </summary>
    Active = 1,

    /// <summary>
    /// Требуется запуск, после успешного запуска переходит в состояние JOBSET_STATE_SHEDULED
    /// </summary>
    ReadyToRun = 2,

    /// <summary>
    /// Запущена, текущее состояние ожидает опрос принтера
    /// </summary>
    Run = 3,

    /// <summary>
    /// Запуск набора, после успешного запуска переходит в состояние JOBSET_STATE_SHEDULED
    /// </summary>
    ReadyToRunJobset = 4,

    /// <summary>
    /// Нет соединения с принтером, неудачная попытка печати или ошибка данных
    /// </summary>
    Scheduled = 5,

    /// <summary>
    /// Идет процесс печати, переходит в состояние NOT_SHEDULED по завершению печати
    /// </summary>
    Printing = 6,

    /// <summary>
    /// Идет печать, печать была приостановлена
    /// </summary>
    PrintingSuspended = 7,

    /// <summary>
    /// При печати набора, состояние напечатан один документ, идет печать оставшихся документов из набора
    /// </summary>
    PrintingJobSet = 8,

    /// <summary>
    /// Механизм приостановил запуск док/набора, перешел в состояние ACTIVE
    /// </summary>
    SuspendedAttemptToRun = 9,

    /// <summary>
    /// Приостановлен принтером
    /// </summary>
    SuspendedPrinter = 10,

    /// <summary>
    /// Приостановлен оператором, переводится в состояние OPERATOR_RESUMED  по команде JOBSTART
    /// </summary>
    SuspendedOperator = 11,

    /// <summary>
    /// Возобновлена принтером , переводится в состояние PRINTING с первым опросом принтера
    /// </summary>
    ResumedPrinter = 12,

    /// <summary>
    /// Задание возобновлено оператором, переводится в состояние PRINTING с первым опросом принтера
    /// </summary>
    ResumedOperator = 13,

    /// <summary>
    /// Напечатана нулевая копия
    /// </summary>
    PrintedZeroCopy = 14,

    /// <summary>
    /// При печати набора происходит переход от одного документа к другому
    /// </summary>
    SwitchJobSetDocument = 15,

    /// <summary>
    /// Документ не готов технический для печати, документ содержит не корректные данные.
    /// </summary>
    DocumentNotReady = 16,

    /// <summary>
    /// Задание выполнено
    /// </summary>
    Complete = 17,

    /// <summary>
    /// Завершен запуск задания
    /// </summary>
    Completed = 18,

    /// <summary>
    /// Завершен запуск набора
    /// </summary>
    CompletedJobset = 19,

    /// <summary>
    /// Набор был запущен, происходит проверка может ли механизм начать печать задания
    /// Переводится в состояние PRINTING_JOBSET  после первого опроса принтера
    /// </summary>
    ReadyToPrintingJobSet = 20,

    /// <summary>
    /// Документ не найден
    /// </summary>
    DocumentNotFound = 21,

    /// <summary>
    /// Файл не найден
    /// </summary>
    FileNotFound = 22,

    /// <summary>
    /// Принтер требует выполнения процедуры QUEST
    /// </summary>
    RequiredQuest = 23
};

/// <summary>
/// Enumeration of primary line types
/// </summary>
public enum LineProtocolType
{
    /// <summary>
    /// Сomplete type, not defined
    /// </summary>
    ChannelUndefined,
        
    /// <summary>
    /// TCP, connection is in idle
    /// </summary>
    TcpIdle,
        
    /// <summary>
    /// TCP, connection is open
    /// </summary>
    TcpOpened,
        
    /// <summary>
    /// TCP, connection is open, try of reading is not defined
    /// </summary>
    TcpTryRead,

    /// <summary>
    /// TCP, connection is opened
    /// </summary>
    TcpConnect,
        
    /// <summary>
    /// TCP, connection is opened, read-test active
    /// </summary>
    TcpTest,
    
    /// <summary>
    /// TCP, perform attempt to name printer
    /// </summary>
    TcpReadName,
        
    /// <summary>
    /// TCP, query for comm status
    /// </summary>
    TcpReadConStatus
}

/// <summary>
/// Event Status description
/// </summary>
public enum EventStatusType
{
    /// <summary>
    /// Undefined status
    /// </summary>
    Undefined = 0,

    /// <summary>
    /// All is needed: status can be queried
    /// </summary>
    OperationFine,

    /// <summary>
    /// All is fine, but status cannot be queried
    /// </summary>
    OperationFineNoStatus,

    /// <summary>
    /// Device is not active for any reason (compilation, maintenance)
    /// </summary>
    OperationInactive,

    /// <summary>
    /// Device is disabled and cannot be switched to active with any hard issues
    /// </summary>
    OperationInactiveHard,

    /// <summary>
    /// Something is finite and/or require user interaction (paper is needed, door is open)
    /// </summary>
    OperationInactiveSoft,

    /// <summary>
    /// Device has some issues with queues or jobs, but can be active
    /// </summary>
    OperationFineQueueRestore,

    /// <summary>
    /// Connection is broken
    /// </summary>
    NoConnection,

    /// <summary>
    /// Connection is not stable
    /// </summary>
    ConnectionNotStable,

    /// <summary>
    /// Device has some issues with connection status, but all is fine
    /// </summary>
    OperationFineChStNoRestore,

    /// <summary>
    /// Device cannot operate compilation
    /// </summary>
    CompileError,

    /// <summary>
    /// Too small compilation errors to be skipped without problems
    /// </summary>
    SmallCompileErrors,

    /// <summary>
    /// Device is out of paper, or has paper supply issues
    /// </summary>
    PaperExhausted,

    /// <summary>
    /// Device is under maintenance and can't be operated
    /// </summary>
    MaintenanceNeeded,

    /// <summary>
    /// Device is under maintenance but all is fine
    /// </summary>
    MaintenanceCanBeSkipped,

    /// <summary>
    /// Unknown problems occurred
    /// </summary>
    Other,

    /// <summary>
    /// User timeout error, configuration changed and not filled.
    /// </summary>
    XmlNotFinished,

    /// <summary>
    /// Prompt error to fix the printing problems
    /// Error is screen locking and prompt should be shown about what to do
    /// </summary>
    FixPrintProblems,

    /// <summary>
    /// Xml data error
    /// Generic error for misconfiguration modes: compile data is not correct
    /// </summary>
    XmlDataIncorrect,

    /// <summary>
    /// Device is sleeping and not active.
    /// </summary>
    OperationSleeping
}

/// <summary>
/// Describe a PrinterCommand reply state
/// </summary>
public enum PrinterCommandState
{
    /// <summary>
    /// Command was not set for execution
    /// </summary>
    NotSet,

    /// <summary>
    /// Command awaiting to receive by the printer
    /// </summary>
    Wait,

    /// <summary>
    /// Command received and pending its results
    /// </summary>
    Pending,

    /// <summary>
    /// Command completed successfully
    /// </summary>
    Completed,

    /// <summary>
    /// Command failed
    /// </summary>
    Failed,

    /// <summary>
    /// Print command postpone time didn't come yet
    /// </summary>
    PostponeTime,

    /// <summary>
    /// Print command postpone time came, but data for print still not available
    /// </summary>
    PostponeDataNotAvailable
}

/// <summary>
/// Method for deploying upgrade/flashing files
/// </summary>
public enum DeployMethodType
{
    /// <summary>
    /// File for SCP to use as source
    /// </summary>
    Firmware,

    /// <summary>
    /// URL to download file from
    /// </summary>
    Download
}

/// <summary>
/// User action results
/// </summary>
public enum UserOperationResult
{
    /// <summary>
    /// Requested action was successful
    /// </summary>
    Success,

    /// <summary>
    /// Requested action was success but printer was resetted
    /// </summary>
    ResetPerformed,

    /// <summary>
    /// Requested action  was successful but file sended partially
    /// </summary>
    Partial,

    /// <summary>
    /// Requested action was failed due to unknown error
    /// </summary>
    Fail,

    /// <summary>
    /// Action required some hard user actions
    /// </summary>
    HardUserActionRequired
}

/// <summary>
/// User operation state
/// </summary>
public enum UserOperation
{
    /// <summary>
    /// Requested operation awaiting execution
    /// </summary>
    Awaiting,

    /// <summary>
    /// No requested operation in queue
    /// </summary>
    Performed
}

/// <summary>
/// Result of DbResponseErrors operator on layer Db
/// </summary>
public enum DbRequestStatus
{
    /// <summary>
    /// OK must stay first: it is the default value and the only success status in RequestResult.
    /// </summary>
    OK,
    IsRequired,
    InvalidUserName,
    Exists,
    InvalidEmail,
    InvalidPassword,
    LoginFailed,
    IsUnique,
    MaximumLength,
    MinimumLength,
    MustMatch,
    Unknown,
    DumpFileNotFound,
    ServerException,

    /// <summary> Для WebSocket обработчиков пришли некорректные данные </summary>
    WebSocketIncorrectData,

    /// <summary> Для WebSocket обработчиков обработчик опознал тип команды </summary>
    WebSocketCommandUnknown,

    /// <summary> Для задач прислали пустую компанию </summary>
    NullCompany,

    /// <summary> Для задач прислали пустого пользователя </summary>
    NullUser,

    /// <summary> Указан несуществующий ключ принтера </summary>
    NotFoundPrinterKey,

    /// <summary> WebSocket неизвестная команда </summary>
    WebSocketUnknownCommand,

    /// <summary> Группа принтеров не найдена </summary>
    PrinterGroupNotFoud,

    /// <summary> Группа компаний не найдена </summary>
    CompanyGroupNotFound,

    /// <summary> Компания не найдена </summary>
    CompanyNotFound,

    /// <summary> Принтер не найден </summary>
    PrinterNotFound,
    
    /// <summary> Пользователь не найден </summary>
    UserNotFound,

    /// <summary> На основе данных найден не единственный объект </summary>
    NotSingle,

    /// <summary> (Файловый) кэш не корректная версия или повреждён </summary>
    FileCashBrocken,

    /// <summary> Недостаточный уровень доступа</summary>
    AccessIsDenied,

    /// <summary> Request stopped before its end without an exception </summary>
    OPERATION_STOPPED,

    /// <summary> Request cancelled </summary>
    CANCELLED,

    /// <summary> Request failed with an error </summary>
    FAIL,

    // Names the callers use for the same outcomes; each takes the value of the status it is set to.
    Ok = OK,
    Success = OK,
    BREAK = OPERATION_STOPPED,
    Break = OPERATION_STOPPED,
    Aborted = OPERATION_STOPPED,
    Invalid = OPERATION_STOPPED,
    BadRequest = OPERATION_STOPPED,
    BadParameters = OPERATION_STOPPED,
    ErrDifferentUsers = OPERATION_STOPPED,
    Conflict = OPERATION_STOPPED,
    NotFound = OPERATION_STOPPED,
    NoRecordFound = OPERATION_STOPPED,
    NoEntry = OPERATION_STOPPED,
    NoContent = OPERATION_STOPPED,
    Missing = OPERATION_STOPPED,
    ValueIsMissing = OPERATION_STOPPED,
    Cancelled = CANCELLED,
    Canceled = CANCELLED,
    OperationCanceled = CANCELLED,
    CancelledByUser = CANCELLED,
    Error = FAIL,
    HardError = FAIL,
    DbError = FAIL,
    InternalServerError = FAIL
}

/// <summary>
/// Order sets the numeric values; it has no Param7 and puts TsoiParam8a between 8 and 9.
/// </summary>
public enum PrinterRequestedData
{
    /// <summary>
    /// Для определения времени с последнего рестарта
    /// </summary>
    TsoiParam1,

    /// <summary>
    /// Для определения списка параметров принтера
    /// </summary>
    TsoiParam2,

    /// <summary>
    /// Для определения даты изготовления принтера
    /// </summary>
    TsoiParam3,

    /// <summary>
    /// Для определения версий PDL/FW/RIP
    /// </summary>
    TsoiParam4,

    /// <summary>
    /// Для определения размера ОЗУ
    /// </summary>
    TsoiParam5,

    /// <summary>
    /// Для определения значения для встроенного флэша
    /// </summary>
    TsoiParam6,

    /// <summary>
    /// Для определения значений для сетевого порта
    /// </summary>
    TsoiParam8,

    /// <summary>
    /// Для определения размера RAW буфера
    /// </summary>
    TsoiParam8a,

    /// <summary>
    /// Для определения набора подключённых кассет
    /// </summary>
    TsoiParam9,

    /// <summary>
    /// Для определения пробега печатающего механизма
    /// </summary>
    TsoiParam10,

    /// <summary>
    /// Для определения ошибок в прошивке
    /// </summary>
    TsoiParam11,

    /// <summary>
    /// Для определения состояния соединения
    /// </summary>
    TsoiParam12,

    /// <summary>
    /// Для определения настроек, установленных через панель управления
    /// </summary>
    TsoiParam13,

    /// <summary>
    /// Для определения состояния принтера
    /// </summary>
    TsoiParam14,

    /// <summary>
    /// Для определения состояния печатающего механизма и его компонентов
    /// </summary>
    TsoiParam16,

    /// <summary>
    /// Запрашивает данные датчиков
    /// </summary>
    TsoiParam17,

    /// <summary>
    /// Для определения выполнения настройки
    /// </summary>
    TsoiParam18,

    /// <summary>
    /// Запрашивает информацию о состояниях функционала
    /// </summary>
    TsoiParam19
}

/// <summary>
/// Order sets the numeric values; Lport takes 0, so ParamN is not equal to N.
/// </summary>
public enum PrinterDecodedParam
{
    /// <summary>
    /// Подсистема системы
    /// </summary>
    Lport,

    /// <summary>
    /// Рестарт системы
    /// </summary>
    Param1,
    
    /// <summary>
    /// Список параметров принтера
    /// </summary>
    Param2,
    
    /// <summary>
    /// Дата изготовления принтера
    /// </summary>
    Param3,
    
    /// <summary>
    /// Версия PDL
    /// </summary>
    Param4Pdl,

    /// <summary>
    /// Версия FW
    /// </summary>
    Param4Fw,

    /// <summary>
    /// Версия RIP
    /// </summary>
    Param4Rip,

    /// <summary>
    /// Размер ОЗУ
    /// </summary>
    Param5,
    
    /// <summary>
    /// Значение для встроенного флэша
    /// </summary>
    Param6,
    
    /// <summary>
    /// Значения для сетевого порта
    /// </summary>
    Param8,
    
    /// <summary>
    /// Размер RAW буфера
    /// </summary>
    Param8A,
    
    /// <summary>
    /// Набор подключённых кассет
    /// </summary>
    Param9,
    
    /// <summary>
    /// Пробег печатающего механизма
    /// </summary>
    Param10,
    
    /// <summary>
    /// Ошибки в прошивке
    /// </summary>
    Param11,
    
    /// <summary>
    /// Состояние соединения
    /// </summary>
    Param12,
    
    /// <summary>
    /// Настроек, установленных через панель управления
    /// </summary>
    Param13,
    
    /// <summary>
    /// Состояние принтера
    /// </summary>
    Param14,
    
    /// <summary>
    /// Состояние печатающего механизма и его компонентов
    /// </summary>
    Param16,
    
    /// <summary>
    /// Данные датчиков
    /// </summary>
    Param17,
    
    /// <summary>
    /// Выполнение настройки
    /// </summary>
    Param18,
    
    /// <summary>
    /// Информация о состояниях функционала
    /// </summary>
    Param19
}
