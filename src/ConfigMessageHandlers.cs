/*
 * Handles a config response: an OK payload is decrypted with the configured key, then parsed, and
 * its "game" entry is deserialized into a Config that is stored and broadcast.
 */
using Newtonsoft.Json;
using UnityEngine;

public class ConfigMessageHandlers
{
    public static void HandleMessage(ProtocolMessage message)
    {
        Config config = null;
        if (message.Type == MessageType.OK)
        {
            string json = TripleDesCipher.DecryptText(message.Payload, IdsSetting.Instance.KeyConfig);
            ConfigParser hashtableCastJson = ConfigParser.Parse(json, -2, false, false);
            if (!hashtableCastJson.IsEmpty)
            {
                if (hashtableCastJson.ContainsKey("game"))
                {
                    config = Newtonsoft.Json.JsonConvert.DeserializeObject<Config>(
                        hashtableCastJson["game"].ToString());
                    // A stored config with the same isDemo flag wins: the method returns early, so
                    // neither SetConfig nor the ConfigLoaded dispatch runs.
                    if (ConfigStore.Current != null && ConfigStore.Current.isDemo == config.isDemo)
                    {
                        Debug.LogError("[Config] Now we have valid config");
                        return;
                    }
                    ConfigStore.SetConfig(config);
                }
                else
                {
                    Debug.LogError("[init] game not found");
                }
            }
            else
            {
                Debug.LogError("[init] config is null");
            }
        }
        else
        {
            Debug.LogError($"[init] status {message.Type}");
        }

        // Reached on every path except the early return, so listeners get null when the status is
        // not OK, the payload is empty, or it lacks "game".
        EventBus.Dispatch(EventBus.ConfigLoaded, config);
    }
}
