using System;

namespace Shared.AccessControl.Interfaces
{
  public interface IDevice
  {
    /// <summary>
    /// Numeric key of the device. Name and port are descriptive only.
    /// </summary>
    int id { get; set; }
    //Nome do dispositivo
    string name { get; set; }

    //Porta, quando série, é por onde comunica o dispositivo
    string port { get; set; }

    /// <summary>
    /// IPV4 and IPV6 are separate strings, so a device may have either address, both or neither.
    /// </summary>
    string IPV4 { get; set; }
    string IPV6 { get; set; }

    //Parâmetros extra e necessários do dispositivo
    //ex: Modelo do relógio Anviz (A300)
    string parameters { get; set; }

    //Online ou Offline - não tem muito significado para já
    bool? status { get; set; }
    //Terminal (Entrada(true) / Saida(false), Detetado pela leitura do formato no relógio Anviz)
    //0 - Entrada, 1 - Saída
    int scaIdentity { get; set; }
    /// <summary>
    /// Kept as text, unlike the integer ids around it.
    /// </summary>
    string centerId { get; set; }
    int displayModelId { get; set; }

    //Controla Acessos
    bool? accessControl { get; set; }
    //Associa IDs (existente/novo) dos dispositivos, 1 - Anvuz
    bool? assignCardId { get; set; }
    //Dispositivo de entregas
    bool? deliveries { get; set; }
    //Id do painel que é alimentado pelo dispositivo
    int? display { get; set; }
    //Relé Extra
    int? externalRele { get; set; }
    //Relé, acesso ON/OFF
    int? rele { get; set; }
    //Relé2 (Alarme ?)
    int? rele2 { get; set; }
    //Tipo de Relé - Reservado
    string releType { get; set; }
    //Tempo que fica o relé ligado
    int? releTime { get; set; }
    //Antipassback, Nr de maximo de entradas enquanto o acesso está fechado
    short? nPassback { get; set; }
    //Way E -> Entrada ; E/S -> Entrada e saída ; I -> interior; S -> Saída
    string way { get; set; }
    //Verifica se pode registar mais entradas sem registar as saídas, Antipassback
    bool? validatePassback { get; set; }
    //Controla os acessos dos funcinários, Vencimentos e Feriados
    bool? humanResourcesControl { get; set; }
    //Controlo de parking (desativado para não existirem dependências com o gestão por terminal)
    bool? parkingDevice { get; set; }
    //Possibilita registar o acesso do cartão esquecido
    bool? forgotCard { get; set; }

    /// <summary>
    /// Nullable, so a device may have no model assigned. modelDescription holds the readable name.
    /// </summary>
    int? modelId { get; set; }
    //Nome do Modelo do dispositivo
    string modelDescription { get; set; }
    //Velocidade de comunicação em série
    int? baudrate { get; set; }
    //Paridade da comunicação em série
    string parity { get; set; }
    //Bits de dados
    int? databits { get; set; }
    //Stop Bits
    int? stopBits { get; set; }
    //Tipo de dispositivo (Serie vs TCP)
    string type { get; set; }
    //Na atribuição de figuras
    bool? visible { get; set; }
    //Lista de Valores para as leituras do dispositivo
    string readingRules { get; set; }
    /// <summary>
    /// Nullable, so devices without a citizen card reader can leave it unset.
    /// </summary>
    int? citizenCardRederNumber { get; set; }
    //Device Object
    Object device { get; set; }
    //Ultima Leitura do dispositivo
    DateTime? lastReading { get; set; }
    //Ultima Tag do dispositivo
    string lastIdentifier { get; set; }
    //Estado do dispositivo
    bool? running { get; set; }
    //Mensagem de Erro de Leitura
    string errorMessage { get; set; }
  }
}
