namespace Aura.API.Contract.Internal.BaseResponse
{
   /// <summary>
   /// Стандартные коды ошибок API для использования с полем ErrorCode в BaseResponse.
   /// Формат: DOMAIN_XXX_DESCRIPTION где XXX - HTTP-статус.
   /// </summary>
   public static class ApiErrorCodes
   {
      // === Выделенные типовые ошибки common домена ===

      /// <summary>Некорректные входные данные (HTTP 400)</summary>
      public const string CommonValidationFailed = "COMMON_400_VALIDATION_FAILED";

      /// <summary>Не авторизован - требуется аутентификация (HTTP 401)</summary>
      public const string CommonUnauthorized = "COMMON_401_UNAUTHORIZED";

      /// <summary>Доступ запрещён (HTTP 403)</summary>
      public const string CommonForbidden = "COMMON_403_FORBIDDEN";

      /// <summary>Ресурс не найден (HTTP 404)</summary>
      public const string CommonNotFound = "COMMON_404_NOT_FOUND";

      /// <summary>Конфликт состояния данных (HTTP 409)</summary>
      public const string CommonConflict = "COMMON_409_CONFLICT";

      /// <summary>Операция отменена (HTTP 499)</summary>
      public const string CommonCancelled = "COMMON_499_CANCELLED";

      /// <summary>Операция была прервана / Request was terminated but without exception</summary>
      public const string CommonOperationStopped = "COMMON_OPERATION_STOPPED";

      /// <summary>Внутренняя ошибка сервера (HTTP 500)</summary>
      public const string CommonInternalError = "COMMON_500_INTERNAL_ERROR";

      // === Выделенные типовые ошибки для project домена ===

      /// <summary>Проект не найден</summary>
      public const string ProjectNotFound = "PROJECT_NOT_FOUND";

      /// <summary>Общая ошибка при импорте проекта</summary>
      public const string ProjectImportFailed = "PROJECT_IMPORT_FAILED";

      /// <summary>3MF файл имеет неверный формат (не ZIP или отсутствуют обязательные файлы)</summary>
      public const string Project3MfInvalidFormat = "PROJECT_3MF_INVALID_FORMAT";

      /// <summary>В 3MF файле отсутствуют объекты</summary>
      public const string Project3MfNoObjects = "PROJECT_3MF_NO_OBJECTS";

      /// <summary>3MF файл содержит данные всех конфигураций вместо только текущей</summary>
      public const string Project3MfConfigMismatch = "PROJECT_3MF_CONFIG_MISMATCH";

      /// <summary>Общая ошибка при сохранении проекта</summary>
      public const string ProjectSaveFailed = "PROJECT_SAVE_FAILED";

      /// <summary>Файл слишком большой</summary>
      public const string ProjectFileTooLarge = "PROJECT_FILE_TOO_LARGE";

      // === Выделенные типовые ошибки для settings домена ===

      /// <summary>Профиль настроек не найден</summary>
      public const string SettingsNotFound = "SETTINGS_NOT_FOUND";

      /// <summary>Общая ошибка при импорте настроек</summary>
      public const string SettingsImportFailed = "SETTINGS_IMPORT_FAILED";

      /// <summary>Общая ошибка при экспорте настроек</summary>
      public const string SettingsExportFailed = "SETTINGS_EXPORT_FAILED";

      /// <summary>Настройка с таким именем уже существует</summary>
      public const string SettingsDuplicateName = "SETTINGS_DUPLICATE_NAME";

      /// <summary>Связанная сущность не найдена (материал, технология, проект)</summary>
      public const string SettingsInvalidReference = "SETTINGS_INVALID_REFERENCE";

      // === Выделенные типовые ошибки для user auth домена ===

      /// <summary>Неверные учётные данные</summary>
      public const string UserLoginFailed = "USER_LOGIN_FAILED";

      /// <summary>Токен недействителен или повреждён</summary>
      public const string UserTokenInvalid = "USER_TOKEN_INVALID";

      /// <summary>Срок действия токена истёк</summary>
      public const string UserTokenExpired = "USER_TOKEN_EXPIRED";

      /// <summary>Пользователь не найден</summary>
      public const string UserNotFound = "USER_NOT_FOUND";

      // === Выделенные типовые ошибки для printing домена ===

      public const string PrintingJobNotFound = "PRINTING_JOB_NOT_FOUND";

      /// <summary>
      /// The job exists but its current state does not allow the requested action.
      /// </summary>
      public const string PrintingJobStateInvalid = "PRINTING_JOB_STATE_INVALID";

      /// <summary>
      /// The target printer cannot be reached.
      /// </summary>
      public const string PrintingPrinterOffline = "PRINTING_PRINTER_OFFLINE";

      /// <summary>
      /// The source the print job refers to could not be found.
      /// </summary>
      public const string PrintingSourceNotFound = "PRINTING_SOURCE_NOT_FOUND";

      // === Выделенные типовые ошибки для file домена ===

      /// <summary>Ошибка при загрузке файла на сервер</summary>
      public const string FileUploadFailed = "FILE_UPLOAD_FAILED";

      /// <summary>Ошибка при скачивании файла с сервера</summary>
      public const string FileDownloadFailed = "FILE_DOWNLOAD_FAILED";

      /// <summary>Файл слишком большой</summary>
      public const string FileTooLarge = "FILE_TOO_LARGE";

      /// <summary>Файл не поддерживается</summary>
      public const string FileUnsupportedType = "FILE_UNSUPPORTED_TYPE";
   }
}
