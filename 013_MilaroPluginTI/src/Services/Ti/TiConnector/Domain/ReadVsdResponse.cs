/*
 * Internal record tying a ReadVSDResponse payload to the workstation ID it belongs to.
 */
using Solralin.VSDService;

namespace Milaro.Plugin.TI.Services.Ti.TiConnector.Domain;

internal record ReadVsdResponse(string WorkstationId, ReadVSDResponse Data);
